/*
 * Test behaviour that calls game singletons for stone visits, gacha and ending education, and runs
 * TestRandom when P is pressed. Test restyles child labels with myFont and an outline. NGUI drag
 * and press events move the object and turn off its collider while it is pressed.
 * ExecuteInEditMode lets Start and Update run in the editor too.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LANDETORTest : MonoBehaviour {

	public ParticleSystem particleSys;
	public bool test;
	public UIFont myFont;
	public UITexture iconTex;
	public AudioSource myAudio;
	private int cou = 5;
	void Start () {
		mTrans = transform;
	}
	
	public void TestRandom()
	{
		int tot = 4;
		int value = 13;
		// Trace: drawCount is 13 / 4 = 3, so the loop adds 3 three times and leaves value at 4,
		// which goes last: 3, 3, 3, 4. The remainder always lands in the final part.
		int drawCount = value / tot;
		List<int> per = new List<int>();
		for(int i = 0;i< tot - 1;i ++)
		{
			value -= drawCount;
			per.Add(drawCount);
		}
		per.Add(value);
		foreach(int p in per)
		{
			Debug.Log(p);
		}
		Debug.Log("*****************************");
		
	}
	
	List<int> oriDatas;
	List<int> useDatas;
	
	void Test1(List<int> datas)
	{
		useDatas = datas;
	}
	
	// Update is called once per frame
	void  Update () {
		if(Input.GetKeyDown(KeyCode.P))
		{
			TestRandom();
		}
	}
	
	
	void OnGUI()
	{

	}
	
	List<Student> students;
	
	public void VisitStoneTenTimes()
	{
		GameStone.Instance.GameVisitStoneTenTimes();
	}
	
	public void Gacha()
	{
		GameGacha.Instance.Gacha(GachaType.GREAT);	
	}
	
	
	public void StartEducate()
	{
		
	}
	
	public void EndEducate()
	{
		int i = 0;
		GameEducate.Instance.EndEducate(i);
	}

	public void Test()
	{
		UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel label in labels)
		{
			label.font = myFont;
			label.effectStyle = UILabel.Effect.Outline;
			label.effectDistance = Vector2.one;
		}
	}
	
	public void TestAnimation()
	{
		
	}
	
	Transform mTrans;
	bool mIsDragging = false;

	void OnDrag (Vector2 delta)
	{
		if (enabled && UICamera.currentTouchID > -2)
		{
			// The first drag event only sets z to 0 and ignores delta; later events add delta to
			// localPosition.
			if (mIsDragging == false)
			{
				mIsDragging = true;
				Vector3 pos = mTrans.localPosition;
				pos.z = 0f;
				mTrans.localPosition = pos;
			}
			else mTrans.localPosition += (Vector3)delta;
		}

	}
	void OnPress (bool isPressed)
	{
		
		Debug.Log("xx:" + UICamera.currentTouch.totalDelta);
		if (enabled)
		{
			// Every press and release clears mIsDragging, so each new drag begins with the z step
			// again.
			mIsDragging = false;

			Collider coli = collider;

			if (coli != null)
			{
				coli.enabled = !isPressed;
			}
		}

	}
		
}

public class Student
{
	public int age;
	public int grade;
	public Student(int age, int grade)
	{
		this.age = age;
		this.grade = grade;
	}
	
	/// <summary>
	/// MemberwiseClone makes a shallow copy, and with only int fields the copy is independent.
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();	
	}
}
