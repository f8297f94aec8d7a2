using UnityEngine;

public class MPause : MonoBehaviour
{
	public static bool shown;

	// game time stops while the window is shown; its button closes it
	void Awake()
	{
		shown = true;
		Time.timeScale = 0;
		GetComponentInChildren<MButton>().onClick = (MButton sender) => {
			Destroy(gameObject);
		};
	}

	void OnDestroy()
	{
		shown = false;
		Time.timeScale = 1;
	}
}
