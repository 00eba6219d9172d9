using UnityEngine;

/// <summary>
/// Reads the introduction from a text asset; it is finished once the text has been read.
/// </summary>
public class TextAssetScanner : MonoBehaviour
{
	public TextAsset m_textAsset;

	string m_introduction;
	bool m_finish;

	public void SetParameter()
	{
		m_introduction = m_textAsset.text;
		m_finish = true;
	}

	public bool IsFinish()
	{
		return m_finish;
	}

	public string GetIntroduction()
	{
		return m_introduction;
	}
}
