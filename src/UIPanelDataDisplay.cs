/*
 * Builds a scrolling list of statistics for the current profile. LoadData resets both lists and
 * the filter codes, then starts LoadDataCo, which clears the grid and calls GetStatistics.
 * GetStatistics fetches all statistics and has LoadLocalMeta copy them into
 * currentStatisticsCurrent, and LoadDataCo then adds listItemPrefab rows for them. A row's kind is
 * set by which of its TitleObject, KeyObject or ValueObject children is shown: a title row when
 * the pack changes, a key row when the key changes, and a value row for each statistic. Start is
 * overridden to do nothing, so loading begins only when Init or LoadData is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPanelDataDisplay : UIAppPanel 
{
	public GameObject listGridRoot;
	public GameObject listItemPrefab;

	public bool localMetaAdded;
	
	public List<GameStatistic> currentStatistics;
	/// <summary>
	/// Display list filled by LoadLocalMeta from currentStatistics; LoadDataCo reads only this one.
	/// </summary>
	public List<GameStatistic> currentStatisticsCurrent;
	
	string appPackCode = string.Empty;
	string appStateCode = string.Empty;
	string appContentStateCode = string.Empty;
	string appContentStateDisplayName = string.Empty;

	public static UIPanelDataDisplay Instance;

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
	}
	public override void Init()
	{
		base.Init();
		
		currentStatistics = new List<GameStatistic>();
		currentStatisticsCurrent = new List<GameStatistic>();

		LoadData();
	}
	
	public void LoadData()
	{
		currentStatistics = new List<GameStatistic>();
		// Needed because LoadLocalMeta only appends to this list and GetStatistics never clears
		// it; without the reset each load would repeat every row.
		currentStatisticsCurrent = new List<GameStatistic>();

		appPackCode = "default";
		appStateCode = "all";
		appContentStateCode = "default";
		// With these fixed values the second loop in LoadLocalMeta is skipped and LoadDataCo
		// filters nothing out.
		appContentStateDisplayName = "All Stats";

		StartCoroutine (LoadDataCo ());
	}
	public void LoadLocalMeta()
	{
		string lastPackCode = string.Empty;
		string currentPackCode = "--";

		Debug.Log("currentPackCode:"+lastPackCode);
		Debug.Log("appPackCode:"+appPackCode);
		Debug.Log("appStateCode:"+appStateCode);
		Debug.Log("appContentStateCode:"+appContentStateCode);
		
		foreach(GameStatistic statistic in currentStatistics)
		{
			if(currentPackCode != statistic.pack_code)
			{
				currentPackCode = statistic.pack_code;
				lastPackCode = statistic.pack_code;
			}
			Debug.Log("lastPackCode:"+currentPackCode);
			// Keys are emptied on every statistic, so LoadDataCo sees a single key, "", which
			// differs from its "--" start value, and adds one key row after the first title row.
			statistic.key = string.Empty;
			currentStatisticsCurrent.Add(statistic);
		}
		
		//load the default pack if another pack is loaded, it is really just the default pack statistics globalized that are relevant to the player
		if(appPackCode != "default")
		{
			foreach(GameStatistic statistic in currentStatistics)
			{
				if(currentPackCode != statistic.pack_code)
				{
					currentPackCode = statistic.pack_code;
					lastPackCode = statistic.pack_code;
				}

				statistic.key = string.Empty;

				// Adds a copy renamed to the default content state unless List.Contains already
				// finds an equal one; the key was cleared first, so the copy has it empty too.
				GameStatistic defaultStatistic = statistic.Clone(statistic);
				defaultStatistic.code = GameStatisticCodes.genericCodeContentState(statistic.code,"default");
				
				if(!currentStatisticsCurrent.Contains(defaultStatistic))
				{
					currentStatisticsCurrent.Add(defaultStatistic);		
				}
				
			}
		}

	}

	public List<GameStatistic> GetStatistics()
	{
		if(currentStatistics == null)
		{
			currentStatistics = new List<GameStatistic>();
		}
		else
		{
			currentStatistics.Clear();
		}
		currentStatistics = GameStatistics.Instance.GetAll();
		// Must run after the reassignment, since it reads currentStatistics.
		LoadLocalMeta();
		return currentStatistics;
	}

	IEnumerator LoadDataCo()
	{
		// With no grid root the coroutine ends without doing anything.
		if(listGridRoot != null)
		{
			listGridRoot.DestroyChildren();
			yield return new WaitForEndOfFrame();
			
			// Expects a UIDraggablePanel on the grid's parent; without one, GetComponent returns
			// null and this line throws.
			listGridRoot.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
			yield return new WaitForEndOfFrame();
			
			//load profile stats
			GetStatistics();
			
			//load items to display
			int x = 0;

			string packCode = string.Empty;
			string lastPackCode = "--";

			string currentKeyItem = string.Empty;
			string lastKeyItem = "--";

			foreach(GameStatistic statistic in currentStatisticsCurrent)
			{
				packCode = statistic.pack_code;
				currentKeyItem = statistic.key;

				//skip statistics that are not shown for the current theme
				if(appContentStateCode != "default")
				{
					// Keeps only statistics whose code contains the content-state code as a
					// substring.
					if(statistic.code.IndexOf(appContentStateCode) == -1)
					{
						//skip this one, it's not part of the application filtered statistics
						continue;
					}
				}

				//display the pack titleitem 
				//-------------
				if(lastPackCode != packCode)
				{
					lastPackCode = packCode;
					
					GameObject item = NGUITools.AddChild(listGridRoot,listItemPrefab) as GameObject;
					item.name = "AStatisticItem"+x;
					//display the pack options differently
					Transform pack = item.transform.FindChild("TitleObject");
					Transform key = item.transform.FindChild("KeyObject");
					Transform value = item.transform.FindChild("ValueObject");
					pack.gameObject.Show();
					key.gameObject.Hide();
					value.gameObject.Hide();
					//set the values
					//---------------
					pack.FindChild("LabelPack").GetComponent<UILabel>().text = appContentStateDisplayName;
				
					x++;
				}

				//display the key item if different from the last item
				if(lastKeyItem != currentKeyItem)
				{
					//display a new key title item
					lastKeyItem = currentKeyItem;
					
					GameObject item = NGUITools.AddChild(listGridRoot,listItemPrefab) as GameObject;
					item.name = "AStatisticItem"+x;
					//display the pack options differently
					Transform pack = item.transform.FindChild("TitleObject");
					Transform key = item.transform.FindChild("KeyObject");
					Transform value = item.transform.FindChild("ValueObject");
					pack.gameObject.Hide();
					key.gameObject.Show();
					value.gameObject.Hide();
					//set the values
					//---------------
					key.FindChild("LabelKey").GetComponent<UILabel>().text = currentKeyItem;
				
					x++;
				}

				
				
				//-----------
				GameObject itemA = NGUITools.AddChild(listGridRoot,listItemPrefab) as GameObject;
				itemA.name = "AStatisticItem"+x;
				Transform title = itemA.transform.FindChild("TitleObject");
				Transform keyA = itemA.transform.FindChild("KeyObject");
				Transform valueA = itemA.transform.FindChild("ValueObject");
				title.gameObject.Hide();
				keyA.gameObject.Hide();
				valueA.gameObject.Show();

				valueA.FindChild("LabelName").GetComponent<UILabel>().text = statistic.display_name;
				valueA.FindChild("LabelDescription").GetComponent<UILabel>().text = statistic.description;

				// The value comes from the current profile, and GameStatistics turns it into the
				// label text.
				double statisticValue = GameProfileStatistics.Current.GetStatisticValue(statistic.code);
				string statisticText = GameStatistics.Instance.GetStatisticDisplayValue(statistic,statisticValue);
				
				valueA.FindChild("LabelPoints").GetComponent<UILabel>().text = statisticText;
				
				x++;
				
			}
			yield return new WaitForEndOfFrame();
			// Runs once after all rows are added, so the grid lays them out in one pass before the
			// scroll position is reset.
			listGridRoot.GetComponent<UIGrid>().Reposition();
			yield return new WaitForEndOfFrame();
			
			listGridRoot.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
			yield return new WaitForEndOfFrame();
		}
	}
}
