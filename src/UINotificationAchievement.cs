/*
 * Shows notifications one at a time in a panel that slides to an open Y position, stays there,
 * then slides back. QueueNotification adds to a FIFO queue and calls ProcessNotifications, which
 * dequeues only while the state is Hidden. ProcessNextNotification fills the labels and calls
 * ShowDialog, which sets Showing and schedules HideDialog 4.5 s later. HideDialog tweens the panel
 * closed and schedules DisplayNextNotification 1 s later, which sets Hidden and shows the next
 * queued item, so the queue drains through this timer chain. One Instance is kept and survives
 * scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UINotificationAchievement : MonoBehaviour
{
	public GameObject notificationPanel;
	public UILabel textTitle;
	public UILabel textDescription;
	public UILabel textScore;
	public UIButton icon;

	float positionYOpenInGame = -470f;
	/// <summary>
	/// Never assigned, so it keeps the float default 0 and HideDialog slides the panel back to Y 0.
	/// </summary>
	float positionYClosedInGame;

	public static UINotificationAchievement Instance;

	/// <summary>
	/// Hidden only between DisplayNextNotification and the next ShowDialog; it stays Showing
	/// through the hide tween and the one-second gap after it.
	/// </summary>
	UINotificationState notificationState = UINotificationState.Hidden;
	
	Queue<UINotificationItem> notificationQueue = new Queue<UINotificationItem>();

	public bool IsHidden
	{
		get
		{
			if(notificationState == UINotificationState.Hidden)
			{
				return true;
			}

			return false;
		}
	}

	public void Awake()
	{
		if(Instance != null && this != Instance)
		{
			// Removes only this duplicate component, not its GameObject; the return skips
			// DontDestroyOnLoad for it.
			GameObject.Destroy(this);
			return;
		}
		else
		{
			Instance = this;
		}
		
		GameObject.DontDestroyOnLoad(gameObject);
	}
	public void Start()
	{
		//make sure the pings are hidden; the state counts as showing until HideDialog's
		// DisplayNextNotification, one second later, sets it to Hidden and starts draining anything
		// queued before then.
		notificationState = UINotificationState.Showing;
		HideDialog();
	}
	public void QueueNotification(string title,string description,UINotificationType notificationType)
	{
		UINotificationItem notificationItem = new UINotificationItem();
		notificationItem.title = title;
		notificationItem.description = description;
		notificationItem.notificationType = notificationType;
		
		// Goes through Instance, so a call on any copy lands in the singleton's queue; code, icon
		// and score are not set on this item.
		UINotificationAchievement.Instance.QueueNotification(notificationItem);
	}
	public void QueueNotification(UINotificationItem notification)
	{
		notificationQueue.Enqueue(notification);
		LogUtil.Log("Notification Queue(" + notificationQueue.Count + ") Notification Added :" + notification.title);
		// Returns without showing anything while a notification is up; the new item then waits for
		// DisplayNextNotification.
		ProcessNotifications();
	}
	
	public void QueueAchievement(string achievementCode)
	{
		string packCode = GamePacks.Current.code;

		string content_state_code = "default";
		
		// Strips every "_" plus formatAchievementCode("default") occurrence, so the lookup uses
		// the code without that content-state suffix.
		achievementCode = achievementCode.Replace("_"+GameAchievementCodes.formatAchievementCode(content_state_code),string.Empty);

		GameAchievement gameAchievement = GameAchievements.Instance.GetByCodeAndPack(achievementCode,packCode);
		if(gameAchievement != null)
		{
			// Formats the description on the object returned by the lookup, before its fields are
			// copied into the item.
			gameAchievement.description = GameAchievements.Instance.FormatAchievementTags(gameAchievement.description);
		}

		if(gameAchievement != null)
		{
			Debug.Log("Queueing Achievement display:"+gameAchievement.display_name);	
		}
		else
		{
			Debug.Log("Achievement not found:"+achievementCode);	
		}
		
		if(gameAchievement != null)
		{
			UINotificationItem notificationItem = new UINotificationItem();
			notificationItem.code = gameAchievement.code;
			notificationItem.description = gameAchievement.description;
			notificationItem.icon = string.Empty;
			notificationItem.notificationType = UINotificationType.Achievement;
			notificationItem.score = gameAchievement.points.ToString();
			notificationItem.title = gameAchievement.display_name;
			
			QueueNotification(notificationItem);
		}
		
		// Compared with the stripped code; this code also gets a fixed test item, queued after any
		// item found above, and Update sends it on each Space press.
		if(achievementCode == "achieve_test1")
		{
			UINotificationItem notificationItem = new UINotificationItem();
			
			notificationItem.code = achievementCode;
			notificationItem.description = "This is an achievement test, you did awesome!";
			notificationItem.icon = string.Empty;
			notificationItem.notificationType = UINotificationType.Achievement;
			notificationItem.score = 3.ToString();
			notificationItem.title = "First Achievement Tested";
			
			QueueNotification(notificationItem);
		}
	}

	public void ToggleDialog()
	{
		if(notificationState == UINotificationState.Hidden)
		{
			ShowDialog();
		}
		else
		{
			HideDialog();
		}
	}
	public UITweener FindTweener()
	{
		// The tweener's easing is set here, but ShowDialog and HideDialog ignore the returned
		// value.
		UITweener tween = ObjectUtil.FindObject<UITweener>();
		
		if(tween != null)
		{
			tween.method = UITweener.Method.EaseInOut;
			tween.style = UITweener.Style.Once;
		}
	
		
		return tween;
	}
	public void ShowDialog()
	{
		FindTweener();
		TweenPosition.Begin(notificationPanel,0.6f,new Vector3().WithY(positionYOpenInGame));
		// Counted from the start of the 0.6 s tween, so the panel stays fully open for about 3.9
		// s.
		Invoke("HideDialog",4.5f);
		
		SetStateShowing();
	}
	public void HideDialog()
	{
		FindTweener();
		TweenPosition.Begin(notificationPanel,0.2f,new Vector3().WithY(positionYClosedInGame));
		// Timeline from ShowDialog at 0 s: the hide starts at 4.5 s, finishes by 4.7 s, and the
		// next item is shown at 5.5 s.
		Invoke("DisplayNextNotification",1f);
	}
	public void DisplayNextNotification()
	{
		SetStateHidden();
		
		ProcessNotifications();
	}
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			QueueAchievement("achieve_test1");
		}
	}
	public bool paused;
	public bool Paused
	{
		get
		{
			return false;
		}
		set
		{
			paused = value;
		}
	}
	public void ProcessNotifications()
	{
		if(!Paused)
		{
			if(notificationQueue.Count > 0 && notificationState == UINotificationState.Hidden)
			{
				ProcessNextNotification();
			}
		}
	}
	/// <summary>
	/// Unlike ProcessNotifications it does not check the state, so calling it while one is showing
	/// overwrites the labels and schedules another HideDialog.
	/// </summary>
	public void ProcessNextNotification()
	{
		if(!Paused)
		{
			if(notificationQueue.Count > 0)
			{
				UINotificationItem notification = notificationQueue.Dequeue();
				
				if(textTitle != null)
				{
					textTitle.text = notification.title;
				}
				if(textDescription != null)
				{
					textDescription.text = notification.description;
				}
				if(textScore != null)
				{
					// A score of "5" shows as "+5".
					textScore.text ="+"+notification.score;
				}
				
				LogUtil.Log("Notification Queue(" + notificationQueue.Count + ") Notification Removed :" + notification.title);
				ShowDialog();
			}
		}
	}
	
	#region state
	
	/// Set the current state to Showing
	/// 
	public void SetStateShowing()
	{
		notificationState = UINotificationState.Showing;
	}
	/// Set the current state to Hidden
	/// 
	public void SetStateHidden()
	{
		notificationState = UINotificationState.Hidden;
	}
	
	#endregion
}
