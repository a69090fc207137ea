/*
 * Shows its object only on profiles that belong to someone other than the current user.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public class NotForMyPlayer : MonoBehaviour
	{
		public void OnOpenProfile(int userId, int myUserId)
		{
			gameObject.SetActive(userId != myUserId);
		}
	}
}
