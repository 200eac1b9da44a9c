/*
 * Pools objects by tag so they can be reused rather than created each time. After a half-second
 * wait, a coroutine parks five copies of every prefab through AddObj: inactive, at
 * (1000,1000,1000), under initTransform. GetObj hands out the first parked object of a tag, or
 * makes a fresh copy when that list is empty; objects return only through AddObj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour 
{
	public static ObjectPool instance;

	/// <summary>
	/// 预设资源列表
	/// </summary>
	public GameObject[] prefabs;

	Dictionary<string, List<GameObject>> dics ;
	
	private Vector3 initPosition;

	/// <summary>
	/// 存储对象的父对象
	/// </summary>
	public Transform initTransform;

	//临时集合
	private List<GameObject> tempList;


	void Awake()
	{
		instance = this;
		dics = new Dictionary<string, List<GameObject>> ();
		// InitObjs waits 0.5 s before its first AddObj, so initPosition below is already set when
		// the first object is parked.
		StartCoroutine(InitObjs());
		initPosition = Vector3.one * 1000;//初始化得空子弹池
	}
	
	void Start () {
	
	}

	void Update ()
	{

	}

	IEnumerator InitObjs()
	{
		yield return new WaitForSeconds (0.5f);

		for (int i = 0; i < prefabs.Length; i++) 
		{
			for (int j = 0; j < 5; j++) //每种资源初始化5个资源
			{
				GameObject obj = (GameObject) Instantiate (prefabs [i], initTransform.position, initTransform.rotation);
		
				AddObj (obj);
			}
			// One frame per prefab: three prefabs give fifteen pooled objects over three frames.
			yield return 1;
		}
		yield return 1;
	}


	//载资源列表中添加一个资源
	public void AddObj(GameObject obj)
	{
		// A null object is ignored.
		if (obj != null) 
		{
			obj.SetActive(false);
			obj.transform.position = initPosition;
			obj.transform.rotation = Quaternion.identity;
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.parent = initTransform;
			string pTag = obj.tag;
			// The key is the object's tag, so prefabs sharing a tag share one list.
			if (dics.TryGetValue(pTag,out tempList))
			{
				//资源池中有对应资源
				tempList.Add(obj);
			}
			else
			{
				tempList = new List<GameObject>(); //　tempList　可以暂时不清空　因为会创立新的对象
				tempList.Add(obj);
				dics.Add (pTag, tempList);
			}
		}



	}

	/// <summary>
	/// 从资源列表中获得一个资源
	/// </summary>
	/// <param name="tag">Tag.</param>
	public GameObject GetObj(string tag)
	{
		if (dics.TryGetValue (tag, out tempList) && tempList.Count > 0) 
		{
			// The object stays inactive and keeps the parked position; the caller must activate
			// and place it.
			GameObject obj = tempList[0];
			//将资源从可获取资源列表移除
			tempList.Remove(obj);
			obj.transform.parent = null;
			return obj;
		}
		else //　资源列表为空
		{	
			int count = prefabs.Length;
			for (int i = 0; i < count; i++)
            {
                    // A fallback copy is not pooled until passed to AddObj; null is returned when
                    // no prefab has the tag.
                    if (prefabs[i].CompareTag(tag))
                    {
                            GameObject obj = (GameObject)Instantiate(prefabs[i], initPosition,
                                                                     Quaternion.identity);
			          return obj;
                    }
            }
		}
		return null;
	}

}
