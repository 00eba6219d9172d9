/*
 * Sets the application target frame rate to 60 on the first Update. A static flag shared by all
 * instances makes this happen only once.
 */
using UnityEngine ;

public class Management : MonoBehaviour 
{
	//***
	// プロパティ(フィールド)
	//***
	public LayerBase.State m_scene_state	= LayerBase.State.Create ;//!< シーンの状態
	
	// static変数
	private static int       m_sKikikanriInit = 0;   // 初期化処理開始フラグ

	public void Update() 
	{
		if( m_sKikikanriInit == 0 )
		{
			m_sKikikanriInit = 1 ;

			Application.targetFrameRate = 60 ;
		}
	}
}
