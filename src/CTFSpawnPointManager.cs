/*
 * Keeps two serialized lists of spawn transforms, A for GetRedPoint and B for GetBluePoint, and
 * picks the first point with no colliders on a given layer nearby. Awake puts this object's own
 * transform into any empty list and registers the instance. If every point is occupied, the first
 * point with index 0 is returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTFSpawnPointManager : SingletonBehaviour<CTFSpawnPointManager>
{
	public List<Transform> APoints
	{
		get { return this.aPoints; }
	}


	public List<Transform> BPoints
	{
		get { return this.bPoints; }
	}

	[SerializeField] private List<Transform> aPoints = new List<Transform>();
	[SerializeField] private List<Transform> bPoints = new List<Transform>();

	public LayerMask defualtLayer;

	void Awake()
	{
		// Gives each list at least one entry, so the getters always have a fallback point.
		if (aPoints.Count == 0) aPoints.Add(transform);
		if (bPoints.Count == 0) bPoints.Add(transform);
		Instance = this;
	}

	protected override void OnDestroy()
	{
		if (this.bPoints != null)
		{
			this.bPoints.Clear();
		}

		if (this.aPoints != null)
		{
			this.aPoints.Clear();
		}
		base.OnDestroy();
	}

	public CTFGameSpace.CTFInitPosInfo GetRedPoint(float radius = 0.5f, LayerMask checkLayer = default(LayerMask))
	{
		CTFGameSpace.CTFInitPosInfo result = new CTFGameSpace.CTFInitPosInfo();
		if (this.aPoints != null && this.aPoints.Count > 0)
		{
			result.posTransform = aPoints[0];
			result.posIndex = 0;
		}
		// An unset mask, value 0, falls back to defualtLayer, so callers cannot ask for a check
		// against no layers.
		if (checkLayer == default(LayerMask))
		{
			checkLayer = defualtLayer;
		}
		for (int i = 0; i < this.aPoints.Count; i++)
		{
			Transform checkPoint = aPoints[i];
			// Example: with radius 0.5, a point counts as taken when any collider on checkLayer
			// overlaps a 0.5-unit sphere at its position, and the first free index is returned.
			if (!HasInRange(checkPoint.position, radius, checkLayer))
			{
				result.posTransform = checkPoint;
				result.posIndex = i;
				return result;
			}
		}
		return result;
	}

	public CTFGameSpace.CTFInitPosInfo GetBluePoint(float radius = 0.5f, LayerMask checkLayer = default(LayerMask))
	{
		CTFGameSpace.CTFInitPosInfo result = new CTFGameSpace.CTFInitPosInfo();
		if (this.aPoints != null && this.bPoints.Count > 0)
		{
			result.posTransform = bPoints[0];
			result.posIndex = 0;
		}
		if (checkLayer == default(LayerMask))
		{
			checkLayer = defualtLayer;
		}
		for (int i = 0; i < this.bPoints.Count; i++)
		{
			Transform checkPoint = bPoints[i];
			if (!HasInRange(checkPoint.position, radius, checkLayer))
			{
				result.posTransform = checkPoint;
				result.posIndex = i;
				return result;
			}
		}
		return result;
	}

	/// <summary>
	/// 指定范围内，是否已经有人了
	/// </summary>
	/// <returns></returns>
	public bool HasInRange(Vector3 center, float radius, LayerMask layerMask)
	{
		return Physics.CheckSphere(center, radius, layerMask);
	}
}
