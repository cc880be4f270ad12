/*
 * Lists achievements for a pack with their completion state and sums the points of completed ones.
 * LoadData sets the codes to "default" and starts LoadDataCo, which clears the grid, resets the
 * scroll view and gets achievements through GetAchievements. GetAchievements loads by pack, or all
 * of them if the pack code is empty, and lets LoadLocalMeta drop other packs and clear keys. For
 * each achievement it adds a header row at pack changes and a value row showing name, description,
 * icon opacity and points. It then writes the total to labelPoints and lays the grid out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPanelTrophyAchievements : UIAppPanel 
{
	public GameObject listGridRoot;
	public GameObject listItemPrefab;

	public UILabel labelPoints;

	public List<GameAchievement> currentAchievements;

	/// <summary>
	/// Public, but LoadData overwrites all three on each load, so values set elsewhere before then
	/// do not last.
	/// </summary>
	public string appPackCode = string.Empty;
	public string appStateCode = string.Empty;
	public string appContentStateCode = string.Empty;

	public static UIPanelTrophyAchievements Instance;

	private void Awake()
	{
		if(Instance != null && this != Instance)
		{
			GameObject.Destroy(this.gameObject);
			return;
		}
		else
		{
			Instance = this;
		}
	}
	
	public override void Start()
	{
		Init ();
	}
	public override void Init()
	{
		base.Init();
		
		LoadData();
	}

	public void LoadLocalMeta()
	{
		List<GameAchievement> result = new List<GameAchievement>();

		foreach(GameAchievement achievement in currentAchievements)
		{
			// An empty pack code keeps every achievement.
			if(!string.IsNullOrEmpty(appPackCode))
			{
				if(achievement.pack_code != appPackCode)
				{
					//disable this achievement because it is not the application we want to load
					continue;
				}
			}

			achievement.key = string.Empty;
			
			result.Add(achievement);
		}
		
		// Replaces the list with a new filtered one rather than changing the fetched list.
		currentAchievements = result;
	}
	
	public List<GameAchievement> GetAchievements()
	{
		if(!string.IsNullOrEmpty(appPackCode))
		{
			currentAchievements = GameAchievements.Instance.GetListByPack(appPackCode);
		}
		else
		{
			currentAchievements = GameAchievements.Instance.GetAll();
		}
		LoadLocalMeta();
		return currentAchievements;
	}
	
	public void LoadData()
	{
		appPackCode = "default";
		appStateCode = "all";
		appContentStateCode = "default";
		
		StartCoroutine (LoadDataCo ());
	}
	IEnumerator LoadDataCo()
	{
		if(listGridRoot != null)
		{
			listGridRoot.DestroyChildren();
			yield return new WaitForEndOfFrame();
			
			listGridRoot.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
			yield return new WaitForEndOfFrame();

			//load profile achievements
			List<GameAchievement> achievements = GetAchievements ();
			
			//load items to display
			int x = 0;
			// Starts as "--" so the first achievement always gets a header.
			string lastPackCode = "--";
			string packCode = string.Empty;
			int totalScore = 0;

			// A header with the pack's code is added before the first achievement of each pack.
			foreach(GameAchievement achievement in achievements)
			{
				packCode = achievement.pack_code;
				//display the pack titleitem 
				//-------------
				if(lastPackCode != packCode)
				{
					lastPackCode = packCode;

					GameObject item = NGUITools.AddChild(listGridRoot,listItemPrefab) as GameObject;
					item.name = "AchievementItem"+x;

					//display the pack options differently
					Transform title = item.transform.FindChild("TitleObject");
					Transform key = item.transform.FindChild("KeyObject");
					Transform value = item.transform.FindChild("ValueObject");
					// The header uses the KeyObject part, not TitleObject.
					title.gameObject.Hide();
					key.gameObject.Show();
					value.gameObject.Hide();
					//set the values
					//---------------
					key.FindChild("LabelKey").GetComponent<UILabel>().text = packCode;
				
					x++;
				}
				
				//-----------
				GameObject itemA = NGUITools.AddChild(listGridRoot,listItemPrefab) as GameObject;
				itemA.name = "AchievementItem"+x;
				Transform titleA = itemA.transform.FindChild("TitleObject");
				Transform keyA = itemA.transform.FindChild("KeyObject");
				Transform valueA = itemA.transform.FindChild("ValueObject");
				titleA.gameObject.Hide();
				keyA.gameObject.Hide();
				valueA.gameObject.Show();

				// The formatted text is written back onto the achievement object.
				achievement.description = GameAchievements.Instance.FormatAchievementTags(achievement.description);

				valueA.FindChild("LabelName").GetComponent<UILabel>().text = achievement.display_name;
				valueA.FindChild("LabelDescription").GetComponent<UILabel>().text = achievement.description;
				
				GameObject achievementIcon = valueA.FindChild("Icon").gameObject;
				UISprite completeSprite = achievementIcon.GetComponent<UISprite>();

				// Completion is stored under the code combined with appContentStateCode, which
				// LoadData sets to "default".
				string gameAchievementCode = GameAchievementCodes.genericCodeContentState(achievement.code,appContentStateCode);

				// A missing attribute counts as not completed; only if it exists is its stored
				// value read.
				bool completed = GameProfileAchievements.Current.CheckIfAttributeExists(gameAchievementCode);
				if(completed)
				{
					completed = GameProfileAchievements.Current.GetAchievementValue(gameAchievementCode);
				}

				string achievementPointsText = string.Empty;

				if(completed)
				{
					int achievementValue = achievement.points;
					totalScore = totalScore + achievementValue;

					achievementPointsText = achievementValue.ToString();

					if(completeSprite != null)
					{
						completeSprite.alpha = 1;
					}
				}
				else
				{
					if(completeSprite != null)
					{
						// Incomplete icons are dimmed to a third of full opacity; complete ones
						// are fully opaque.
						completeSprite.alpha = 0.33f;
					}
					
				}

				// Completed with 10 points shows "+10"; completed with 0 points shows "0"; not
				// completed shows an empty label.
				if(achievement.points > 0 && completed)
				{
					achievementPointsText = "+" + achievementPointsText;
				}
				
				valueA.FindChild("LabelPoints").GetComponent<UILabel>().text = achievementPointsText;
				
				x++;
				
			}
			if(labelPoints != null)
			{
				// N0 adds group separators and no decimals, so 1234 becomes "+1,234" in an English
				// culture; a total of 0 shows "0".
				string lblText = totalScore.ToString("N0");
				
				if(totalScore > 0)
				{
					lblText = "+" + lblText;
				}
				
				labelPoints.text = lblText;
			}
			
			yield return new WaitForEndOfFrame();
			// Laid out once after all rows exist, then the scroll view is reset to match.
			listGridRoot.GetComponent<UIGrid>().Reposition();
			yield return new WaitForEndOfFrame();
			
			listGridRoot.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
			yield return new WaitForEndOfFrame();
		}
	}
}
