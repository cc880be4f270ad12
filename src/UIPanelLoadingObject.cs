/*
 * Keeps one instance, destroying the GameObject of any duplicate; Start calls Init, which runs the
 * base Init and then LoadData, which does nothing.
 */
using UnityEngine;

public class UIPanelLoadingObject : UIAppPanel
{
	public GameObject listGridRoot;
	public GameObject listItemPrefab;

	public static UIPanelLoadingObject Instance;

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
	
	public void LoadData()
	{
	}
}
