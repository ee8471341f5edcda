/*
 * Move slides this object over two seconds, with overshooting easing, to the target's local
 * position read when called.
 */
using UnityEngine;

public class MoveTitle : MonoBehaviour {
	public GameObject target;
	private Vector3 targetPos;
	public void Move(){
		Debug.Log ("MoveTitle");
		targetPos = target.transform.localPosition;
		iTween.MoveTo(gameObject, iTween.Hash("position" ,targetPos ,"islocal",true, "time",2f,"easetype",iTween.EaseType.easeOutBack));
	}
}
