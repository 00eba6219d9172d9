/*
 * At start, prepares the scanner and fills the introduction UI from its text. After that, m_signal
 * reports progress and becomes FINISH once the scanner finishes.
 */
using UnityEngine;

public class IntroductionLayer : MonoBehaviour 
{
	public enum SIGNAL{
		FINE,
		SHOW,
		FINISH
	};

	public TextAssetScanner m_scanner;
	public GameObject m_introductionUI;
	public GameObject m_introductionText;
	public GameObject m_introductionArrow;

	public SIGNAL m_signal;

	// Use this for initialization
	void Start () 
	{
		m_scanner.SetParameter();
		CreateUI();
		m_signal = SIGNAL.FINE;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This check runs every frame, so a SignalReset is overwritten again while the scanner
		// still reports finished.
		if(m_scanner.IsFinish())
		{
			m_signal = SIGNAL.FINISH;
		}
	}

	void CreateUI()
	{
		m_introductionUI.GetComponent<IntroductionUI>().SetParameter( m_scanner.GetIntroduction() );
	}


	public void SignalReset()
	{
		m_signal = SIGNAL.FINE;
	}

	public void Show()
	{
		m_signal = SIGNAL.SHOW;
	}

}
