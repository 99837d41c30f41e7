/*
 * Debug overlay at triple scale. It shows the last message set by the Android plugin handlers and
 * has buttons that open the rate and quit dialogs.
 */
using UnityEngine;

public class TestGUI : MonoBehaviour
{

	public static string lastMessaage = "NoMessage";
	void OnGUI()
	{
		GUI.matrix = Matrix4x4.Scale(Vector3.one*3);
		GUILayout.Label(lastMessaage);

		if (GUILayout.Button("RateMe"))
		{
			EtceteraActionManager.ShowRateMe();
		}

		if (GUILayout.Button("QuitDialog"))
		{
			EtceteraActionManager.ShowQuitDialog();
		}
	}

}
