using UnityEngine;

/// <summary>
/// Скрипт, что бы для временного управления можно было зажимать кнопку мыши
/// </summary>
public class CorrectTimerCrosshairForPC : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
}
