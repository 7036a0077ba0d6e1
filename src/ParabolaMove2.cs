using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ParabolaMove2 : MonoBehaviour
{
	public Vector3 target = Vector3.zero;                           //目标地点
	private float verticalSpeed;                                    //竖直初始速度
	private Vector3 moveDirection;                                  //在水平面上的移动方向
	private float angleSpeed;                                       //角度变化速度
	private float angle;
	private float time;

	private Action callback;            //call back after move to the point

	public float speedScale = 1;
	public float g = -Physics.gravity.y;
	public float speed = 10;
	private List<Vector3> path = new List<Vector3>();
	private float tempTime = -2;

	public bool isOpenSlowDown = false;				//是否开启减速

	/// <summary>
	/// Flight time is the distance divided by the passed speed, and the vertical launch speed is g
	/// times half that time, so upward velocity reaches zero at mid-flight; for example, distance
	/// 20 at speed 10 gives 2 s and a vertical speed of g. Call this before movement starts, since
	/// it seeds the path and arms the timer.
	/// </summary>
	public void ParabolaProp (Vector3 target, float speed, Vector3 scale, Action callback)
	{
		this.speed = speedScale * speed;
		g = speedScale * g;
		this.target = target + Vector3.up * 0.5f;
		this.callback = callback;

		//计算出时间
		float dis = Vector3.Distance(transform.position, target);
		tempTime = dis / speed;

		float halfTime = tempTime / 2;

		verticalSpeed = g * halfTime;     //设定竖直初速度
		transform.LookAt(target);

		//记录水平的移动方向
		moveDirection = target - transform.position;
		path.Add(transform.position);

		time = -1;

		iTween.ScaleTo(gameObject, scale, tempTime);
	}



	private void FixedUpdate ()
	{
		if (time == -2) return;
		// A value of -1 marks a freshly started flight, so the first fixed step only resets the
		// clock and moves nothing.
		if (time == -1)
		{
			time = 0;
			return;
		}

		//石头在指定移动方向移动
		time += Time.deltaTime;
		// Vertical velocity falls linearly with elapsed time and turns downward after half the
		// flight time.
		float tempVerticalSpeed = verticalSpeed - g * time;
		if (ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.BattleRoyale && isOpenSlowDown)
		{
			//进行减速
			speed -= Mathf.Abs(speed) * 0.05f;

			//速度会变为负的,则设置速度为0
			if (speed <= 0)
			{
				speed = 0;
			}
		}
		transform.Translate(moveDirection.normalized * speed * Time.fixedDeltaTime, Space.World); 
		transform.Translate(Vector3.up * tempVerticalSpeed * Time.fixedDeltaTime, Space.World);

		//朝向轨迹的切线方向
		transform.rotation = Quaternion.LookRotation(transform.position - path[path.Count - 1]);

		path.Add (transform.position);

		// The callback fires once, after the planned flight time has passed, while the movement
		// carries on afterwards.
		if (time > tempTime && callback != null)
		{
			if (callback != null) callback();
			callback = null;
		}
	}

	private void OnDrawGizmos ()
	{
		// The recorded path is drawn in red, with the newest point marked in green.
		if (path.Count > 2)
		{
			Gizmos.color = Color.red;
			for (int i = 0; i < path.Count - 1; i++)
			{
				Gizmos.DrawLine(path[i], path[i + 1]);
				Gizmos.DrawSphere(path[i], .01f);
			}

			Gizmos.DrawLine(path[path.Count - 2], path[path.Count - 1]);
			Gizmos.color = Color.green;
			Gizmos.DrawSphere(path[path.Count - 1], .01f);
		}
	}

	private void OnDestroy()
	{
		callback = null;
	}
}
