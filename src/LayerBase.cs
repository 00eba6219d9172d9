/*
 * Base for scene layers that step through Create, Execute and Finish. Each default method only
 * sets the next state, which callers read through GetNextState.
 */
using UnityEngine;


public class LayerBase : MonoBehaviour
{
	public enum State
	{
		Create  = 0 ,
		Execute ,
		Finish ,

		NMax
	}

	public virtual void Create()
	{
		m_nextState = State.Execute ;
	}
	
	public virtual void Execute()
	{
		m_nextState = State.Finish ;
	}

	public virtual void Finish()
	{}

	public State GetNextState()
	{
		return m_nextState ;
	}


	/// 次に設定するシーンのシーン名
	protected string m_Jump_Scene_Name		= "No_Set" ;

	/// シーンチェンジ中かのフラグ
	public bool		 m_bSceneChanging		= false ;

	/// 次の状態
	protected State	 m_nextState			= State.Create ;
}
