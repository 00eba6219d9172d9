/*
 * Fades a UI Image between clear and opaque, one step per frame in Update. FadeOut or FadeIn picks
 * a mode and starts a fade, but only from the FINE state. Update then advances the fade until it
 * reaches an END state, and IsFadeFinish reports that. FadeFinish must put the state back to FINE
 * before another fade can start.
 */
using UnityEngine;
using UnityEngine.UI;


public class FadeEvent : MonoBehaviour
{
	//Fadeの状態
	enum STATUS
	{
		FINE,
		FADE_OUT,
		FADE_OUT_END,
		FADE_IN,
		FADE_IN_END
	};

	//Editorから設定する変数
	public Image m_fade;	//Fade用のパネル（Image)
		
	private int m_phaseFrame;	//フェード時の各状態の時間(Frame)を管理するカウンタ
	private int m_eFrame;		//何フレームでフェードするかの時間単位。

	private byte m_bAlpha;	//フェード時の色。0でフェードアウト、255でフェードイン。
	/// <summary>
	/// Selects the fade curve. A value of 1 uses the accelerating byte alpha, and 0 uses the linear
	/// frame count.
	/// </summary>
	private byte m_tyepflag;

	private float speed;
	
	private STATUS m_eStatus = STATUS.FINE;	//フェードの状態	

	//15frameでフェード
	void Start ()
	{
		m_eFrame = 15;
	}
	
	void Update ()
	{
		// フェード処理
		switch( m_eStatus )
		{
			
		case STATUS.FADE_OUT:
			m_phaseFrame++;
			if(m_tyepflag == 0){
				// Linear mode. The expression 255 / m_eFrame is integer division, so with 15
				// frames each frame adds 17/255, and frame 15 reaches alpha 1.0.
				m_fade.color = new Color(255.0f, 255.0f, 255.0f, (float)(  m_phaseFrame * ( 255 / m_eFrame ) / 255.0) );
				if( m_phaseFrame >= m_eFrame )
				{
					m_eStatus = STATUS.FADE_OUT_END;
					m_phaseFrame = 0;
				}
			}else if(m_tyepflag == 1){
				// Accelerating mode. The step (int)(3 * speed) truncates to zero for roughly the
				// first twenty frames, then grows by about one every twenty frames. Min keeps the
				// sum within a byte.
				speed = 1.0f / 60 + m_phaseFrame * 1.0f / 60;
				m_bAlpha = (byte)Mathf.Min( 255, m_bAlpha + (int)( 3 * speed ) );
				m_fade.color = new Color(255.0f, 255.0f, 255.0f, (float) ( m_bAlpha / 255.0) );
				
				if( m_bAlpha >= 255 )
				{
					m_eStatus = STATUS.FADE_OUT_END;
				}
			}
			break;

		case STATUS.FADE_IN:
			m_phaseFrame++;
			if(m_tyepflag == 0) {
				m_fade.color = new Color(255.0f, 255.0f, 255.0f, (float) (  1.0 - m_phaseFrame * ( 255 / m_eFrame ) / 255.0)  );
				if( m_phaseFrame >= m_eFrame )
				{
					m_eStatus = STATUS.FADE_IN_END;
					m_phaseFrame = 0;
				}
			}else if(m_tyepflag == 1){
				speed = 1.0f / 60 + m_phaseFrame * 1.0f / 60;
				m_bAlpha = (byte)Mathf.Max( 0, m_bAlpha - (int)( 3 * speed ) );
				m_fade.color = new Color(255.0f, 255.0f, 255.0f, (float)( m_bAlpha / 255.0) );
				
				if( m_bAlpha <= 0 ){
					m_eStatus = STATUS.FADE_IN_END;
				}
			}
			break;
		}
	}

	public void FadeOut(int type)
	{
		//FINE状態以外の時はフェードの関数を呼ばない
		if( m_eStatus != STATUS.FINE )	return;
		if(type == 1){
			m_tyepflag = 1;
			m_bAlpha = 0;
			m_phaseFrame = 0;
		}else{
			m_tyepflag = 0;
			m_phaseFrame = 0;
		}

		m_eStatus = STATUS.FADE_OUT;	//フェードアウト開始
	}

	public void FadeIn(int type)
	{
		if( m_eStatus != STATUS.FINE )	return;
		if(type == 1){
			m_tyepflag = 1;
			m_bAlpha = 255;
			m_phaseFrame = 0;
		}else{
			m_tyepflag = 0;
			m_phaseFrame = 0;
		}
		
		m_eStatus = STATUS.FADE_IN;		//フェードイン開始
	}

	/// <summary>
	/// Forces the finished fade-in state without changing the panel colour.
	/// </summary>
	public void  FadeInEndChecker()
	{
		m_eStatus = STATUS.FADE_IN_END;		//フェードイン終了
	}

	public bool IsFadeFinish()
	{
		if( m_eStatus == STATUS.FINE ||
			m_eStatus == STATUS.FADE_OUT_END ||
			m_eStatus == STATUS.FADE_IN_END )	return true;

		return false;
	}

	public void FadeFinish()
	{
		m_eStatus = STATUS.FINE;
	}





}
