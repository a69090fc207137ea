using System;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

public class MaintenanceWaitingController : StrangeBehaviour {

    /// <summary>
    /// How much time left before the end of waiting
    /// </summary>
    [SerializeField]
    Text TimeLeft;

    /// <summary>
    /// Part of the waiting time that is still left
    /// </summary>
    [SerializeField]
    Slider Slider;
    float secLeft, maxLeft;

    /// <summary>
    /// Callback after waiting
    /// </summary>
    Action OnEnd;

    /// <summary>
    /// Set the waiting time and the callback called on end
    /// </summary>
    public void SetLeftTime(float sec, Action OnEnd)
    {
        maxLeft = secLeft = sec;
        this.OnEnd += OnEnd;
    }

	private void Update()
	{
        if (secLeft > 0)
        {
            secLeft -= Time.unscaledDeltaTime;
            var min = (int)secLeft / 60;
            var hours = min / 60;
            TimeLeft.text = string.Format("{0:00}:{1:00}:{2:00}", hours, min % 60, (int)secLeft % 60);
            Slider.value = secLeft / maxLeft;
        }

        else if (OnEnd != null) {
            OnEnd();
            Destroy(this);
        }
	}
}
