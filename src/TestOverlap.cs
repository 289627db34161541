using UnityEngine;

//碰撞检测

public class TestOverlap : MonoBehaviour {
	
	//检测目标
	public GameObject centerPos;

	//获取的碰撞体集合
	Collider[] targetObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(2))
		{
			Debug.Log("123123123123");

			//检测在目标位置周围半径为8的范围内，是否有对应的碰撞体
			targetObj = Physics.OverlapSphere(centerPos.transform.position,8);//返回一个碰撞体数组

			//并打印碰撞体的数量
			MyDebug.Log("targetObj's num is : "+targetObj.Length);

		}
	}
}
