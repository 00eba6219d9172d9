/*
 * Keeps a level-up signal that is set to FINISH at startup. It becomes START when the
 * three-argument Start is called and returns to FINE through SignalReset.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour 
{
	public enum SIGNAL{
		FINE,
		START,
		HAVE,
		HAVE_SELECT,
		FINISH
	};
	
	public SIGNAL m_signal = SIGNAL.FINE;
	
	private Vector2 m_objSize = new Vector2( 30.0f, 30.0f );
	
	void Start () 
	{
		m_signal = SIGNAL.FINISH;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SignalReset()
	{
		m_signal = SIGNAL.FINE;
	}
	
	public void Start( int hp, int battery, int weapon )
	{
		m_signal = SIGNAL.START;
		CreateUI( hp, battery, weapon );
	}
	
	public void CreateUI(int hp, int battery, int weapon)
	{
	}
}
