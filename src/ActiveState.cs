using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manager the prioritys of some  type,like page,ui,panel
/// </summary>
public class ActiveState {
	private Dictionary<string, int> priorityDictionary;
	private string currentPriority;
	private bool currentActiveState;

	/// <summary>
	/// init the priority list ,and the list is from low to high, e.g left low, high right 
	/// </summary>
	/// <param name="prioritys">Prioritys.</param>
	public ActiveState(string[] prioritys)
	{
		if(prioritys != null)
		{
			// A null array leaves the dictionary null, so every priority is then -1.
			priorityDictionary = new Dictionary<string, int>();
			for(int i=0; i<prioritys.Length; ++i)
			{
				if (priorityDictionary.ContainsKey(prioritys[i]))
				{
					Debug.Log("Error:the priority "+ prioritys[i] + " already exist!!");
				}else{
					// A priority's value is its index, so later entries rank higher; a duplicate
					// keeps its first position.
					priorityDictionary.Add(prioritys[i], i);
				}
			}
		}
	}

	/// <summary>
	/// Gets the priority value by key
	/// </summary>
	/// <returns>The priority.</returns>
	/// <param name="key">Key.</param>
	private int GetPriority(string key)
	{
		try
		{
			if(key == null || priorityDictionary == null || !priorityDictionary.ContainsKey(key))
			{
				// Unknown or null keys rank -1, below every registered priority.
				return -1;
			}
		}catch{
			return -1;
		}
		return priorityDictionary[key];
	}

	/// <summary>
	/// Sets the value whether you set success is you priortiy is bigger than current
	/// </summary>
	/// <param name="priority">Priority.</param>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void SetActive(string priority, bool active)
	{
		// Turning off always succeeds and hands control to the caller's priority. Turning on
		// succeeds only at the current priority or higher. Example: with ["page","panel"], while
		// "panel" is active, SetActive("page", true) is ignored.
		if(!active || GetPriority(priority) >= GetPriority(currentPriority))
		{
			currentPriority = priority;
			currentActiveState = active;
		}
	}

	/// <summary>
	/// Gets the active.
	/// </summary>
	/// <returns><c>true</c>, if active was gotten, <c>false</c> otherwise.</returns>
	public bool GetActive()
	{
		return currentActiveState;
	}
}
