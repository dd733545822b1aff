/*
 * Shows an enabled or disabled look. SETUP picks colors[0] when enabled and colors[1] otherwise,
 * tints imgStatus with it and switches the button on or off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonStatus : MonoBehaviour
{
	[SerializeField] private Image imgStatus;
	[SerializeField] private Button btn;
	public Color[] colors = new Color[2];

	public void SETUP(bool _enable)
	{
		int idx =  (_enable == true) ? 0 : 1;
		colors [idx].a = 255;
		imgStatus.color = colors [idx];
		btn.enabled = _enable;
	}
}
