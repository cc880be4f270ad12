/*
 * Shows content-loading progress. While enabled it listens for ContentProgressMessage events; each
 * event sets the title and description labels and stores the progress. Update then pushes the
 * stored value through SetProgress every frame.
 */
using UnityEngine;

public class UIPanelLoadingProgressObject : UIAppPanel
{
	public GameObject listGridRoot;
	public GameObject listItemPrefab;
	
	public static UIPanelLoadingProgressObject Instance;
	
	public UILabel labelProgressTitle;
	public UILabel labelProgressMessage;
	public UILabel labelProgressPercentage;
	public UISlider sliderProgress;
	
	public float currentItemProgress = 0.0f;
	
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
	private void OnEnable()
	{
		// Paired with the removal in OnDisable, so only an enabled panel receives messages and no
		// handler stays registered after it is disabled.
		Messenger<string, string, float>.AddListener(ContentMessages.ContentProgressMessage, OnContentProgressMessageHandler);
	}
	private void OnDisable()
	{
		Messenger<string, string, float>.RemoveListener(ContentMessages.ContentProgressMessage, OnContentProgressMessageHandler);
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
	
	public void LoadData()
	{
	}
	public void SetTitle(string title)
	{
		if(labelProgressTitle != null)
		{
			labelProgressTitle.text = title;
		}
	}
	public void SetDescription(string description)
	{
		if(labelProgressMessage != null)
		{
			labelProgressMessage.text = description;
		}
	}
	public void SetProgress(float progress)
	{
		// Clamped to 0..1, then shown as a whole percentage in the current culture's format: 0.456
		// gives 46 percent and 1.3 gives 100 percent.
		progress = Mathf.Clamp(progress,0f,1f);
		
		if(labelProgressPercentage != null)
		{
			labelProgressPercentage.text = progress.ToString("P0");
		}
		if(sliderProgress != null)
		{
			sliderProgress.sliderValue = progress;
		}
	}
	public void OnContentProgressMessageHandler(string title,string description, float progress)
	{
		//set title
		SetTitle(title);
		//set description
		SetDescription(description);
		//set progress
		currentItemProgress = progress;
		// The stored value is kept unclamped; SetProgress clamps it on each use.
		SetProgress(progress);
	}
	
	/// <summary>
	/// Runs every frame with currentItemProgress, the progress of the last message.
	/// </summary>
	private void Update()
	{
		SetProgress(currentItemProgress);
	}
}
