using UnityEngine;
using System;
//base class for save datas
public class SQLiteParentClass  {

	//get class member like " name, userid,like"
	public string[] getClassMember(){
		// Reflection order of the public fields gives the column order for all three getters. It
		// must stay stable between writing and reading.
		var lists = GetType ().GetFields ();
		if(lists.Length == 0){
			return null;
		}
		string [] re = new string[lists.Length];
		            for (int i = 0; i < lists.Length; i++) {
			re [i] = lists [i].Name;
		}
		return re;
	}

	/// <summary>
	/// Only int and double map to numeric columns; every other field type, bool included, is stored
	/// as text.
	/// </summary>
	string GetSqType(string type){
		string re = "";
		if(type == "Int32"){
			re = "integer";
		}else if(type == "Double"){
			re = "double";
		}else{
			re = "text";
		}
		return re;
	}
	//get class memeber tyep like "Boolean,Boolean,String"
	public string[] getMemberType(){
		var lists = GetType ().GetFields ();		
		if(lists.Length == 0){
			return null;
		}
		string [] re = new string[lists.Length];
		for (int i = 0; i < lists.Length; i++) {
			re [i] = GetSqType((lists[i].FieldType).Name.ToString());
		}		
		return re;
	}

	//get class memeber value like "true,1111111,abcde"
	public string[] getClassMemberValues(){
		var lists = GetType ().GetFields ();
		if(lists.Length == 0){
			return null;
		}
		string [] re = new string[lists.Length];
		for (int i = 0; i < lists.Length; i++) {
			object tempVal = lists[i].GetValue(this);
			// Null fields become "", which UpdateData then writes as an empty string.
			re [i] = tempVal == null ?"":tempVal.ToString();
		}
		return re;
	}
	//after select and change to string array  ,you need change to its class member type 
	public virtual SQLiteParentClass AssignValue(string[] str){
		return null;
	}



}
