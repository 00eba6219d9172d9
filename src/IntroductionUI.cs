using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the introduction text given by TextAssetScanner.
/// </summary>
public class IntroductionUI : MonoBehaviour
{
	public Text m_text;

	public void SetParameter( string introduction )
	{
		m_text.text = introduction;
	}
}
