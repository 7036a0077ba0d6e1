/*
 * Builds a test world: Start initializes World on the Chunks child and queues a 10×10×10 grid of
 * chunk origins 8 units apart for Update to pass to World.SetChunk.
 */
using UnityEngine;
using System.Collections.Generic;
using CustomData.Map;

public class GenTerrian : MonoBehaviour
{
	List<WorldPos> createList = new List<WorldPos>();
	public int MAX_CREATE_COUNT = 1;

	// Use this for initialization
	void Start()
	{
		Application.targetFrameRate = 0;
		World.Initialize(transform.Find("Chunks"));
		GenerateChunk(8, 10);
	}

	void OnDestroy()
	{
		if (createList != null)
		{
			createList.Clear();
		}
	}

	// Update is called once per frame
	void Update()
	{
		// All queued chunks are created in the first frame that sees them, front of the list
		// first.
		while (createList.Count > 0)
		{
			World.SetChunk(createList[0]);
			createList.RemoveAt(0);
		}
	}

	public void GenerateChunk(int size, int num)
	{
		try
		{
			Chunk.chunkSize = size;
			WorldPosSort<WorldPos> Positions = new WorldPosSort<WorldPos>(WorldPos.zero, delegate (WorldPos pos) {
				return pos;
			}, true);
			for (int X = 0; X < num; X++)
			{
				for (int Y = 0; Y < num; Y++)
				{
					for (int Z = 0; Z < num; Z++)
					{
						Positions.Add(new WorldPos(X, Y, Z) * Chunk.chunkSize);
					}
				}
			}
			// Any exception is swallowed, leaving the previous createList in place.
			createList = Positions.DataList;
		}
		catch { }
	}
}
