using UnityEngine;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour
{
	public GameObject missionDialog;
	public Text missionNameText;

	public static bool missionStart;

	/// <summary>
	/// Opens the mission dialog showing the mission's name.
	/// </summary>
	public void MissionDialogActive(string missionName)
	{
		missionDialog.SetActive(true);
		missionNameText.text = missionName;
	}
}
