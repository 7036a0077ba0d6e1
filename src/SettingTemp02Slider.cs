/*
 * A MonoBehaviour whose Unity lifecycle methods all have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using FenreLin.UI;
 
public class SettingTemp02Slider : MonoBehaviour {

	void Awake ()
	{


	}

	void Start ()
	{

	}

	void Update ()
	{

	}

    void OnDestroy()
    {

    }
}
