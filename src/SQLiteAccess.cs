/*
 * Keeps one SQLite database file per user behind a shared, lazily created instance, and builds all
 * SQL as text from strings and from the public fields of SQLiteParentClass subclasses. InitSqlite
 * deletes files of earlier versions, sets the static path and opens the connection. Most data
 * methods then reopen through OpenDB when db is null and return a default value when the
 * connection is not open. Rows are written from a record's field names, SQL types and string
 * values. They are read back by filling a string array in field order and passing it to
 * AssignValue. When building a query throws, the table is dropped, so the next CreateTable
 * recreates it empty with the record's current fields.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

public class SQLiteAccess {

	/// <summary>
	/// The open connection: null until OpenDB runs, and null again after CloseDB.
	/// </summary>
	SQLiteDB db;  

	/// <summary>
	/// Shared by every instance. OpenDB does nothing while this is empty, and CloseDB resets it to
	/// empty, so InitSqlite or SetPath must run again before the next open.
	/// </summary>
	public static string woogichatDBFilePath = ""; 

	/// <summary>
	/// Instance handed out by getInstance. CloseDB clears it, and the finalizer clears it only when
	/// it still refers to the object being finalized.
	/// </summary>
	static SQLiteAccess _instance;

	/// <summary>
	/// True only between an OpenDB that reached db.Open and the next CloseDB.
	/// </summary>
	private bool isOpen = false; 
	~SQLiteAccess() {
		db = null;
		if (_instance == this) {
			_instance = null;
		}
	}
	#region init sqlit
	/// <summary>
	/// Creates an unopened object; no file is touched until InitSqlite or OpenDB.
	/// </summary>
	public SQLiteAccess() {

	}
	/// <summary>
	/// Deletes every older version's file for this user, then opens the current one. Example:
	/// SQLiteVersion 3 and myId 42 delete ZenretecChatDB_42.db, ZenretecChatDB_1_42.db and
	/// ZenretecChatDB_2_42.db, then open ZenretecChatDB_3_42.db.
	/// </summary>
	public bool InitSqlite(int myId, int SQLiteVersion){
		// Runs for versions 0 to SQLiteVersion-1, so a version of 0 or less deletes nothing.
		// Version 0 files carry no version number in their name.
		for (int i=0; i<SQLiteVersion; i++) {
			string deleteFilePath = null;
			if (i == 0) {
				deleteFilePath = Path.Combine (Application.persistentDataPath, "ZenretecChatDB_" + myId + ".db");
			} else {
				deleteFilePath = Path.Combine (Application.persistentDataPath, "ZenretecChatDB_" + i + "_" + myId + ".db"); 
			}
			// Older files that were never created are skipped rather than failing File.Delete.
			if (File.Exists (deleteFilePath)) {
				File.Delete (deleteFilePath);
			}
		}
		// The version comes before the user id, which is the pattern the loop above uses when
		// deleting.
		woogichatDBFilePath = Path.Combine(Application.persistentDataPath, "ZenretecChatDB_" +SQLiteVersion+"_"+ myId + ".db" );
		Debug.Log("Open SQLite path:["+woogichatDBFilePath+"]");

		// somehow the database is damage
		if (LocalData.ReadString ("DatabaseError_" + UserManager.current.ID, "") == "true") {
			// The flag is stored per current user in LocalData. It is reset to "false" before the
			// file is deleted, so the block below then creates a fresh empty file.
			Debug.Log ("Database was error,delete the db file and create a new db file again!");
			LocalData.SaveString ("DatabaseError_" + UserManager.current.ID, "false");
			File.Delete (woogichatDBFilePath);
		} 

		// SQLite accepts a zero-length file as an empty database, so creating the file here is
		// enough before opening it.
		if (!File.Exists (woogichatDBFilePath)) {
			Stream stream = new FileStream (woogichatDBFilePath, FileMode.Create);  
			stream.Close ();  
		}
		// OpenDB does nothing while isOpen is true, so CloseDB has to run before InitSqlite is
		// called for another user, or the old connection stays in use.
		OpenDB ();

		// Always returns true; failures from the file calls surface as exceptions instead.
		return true;
	}
	#endregion

	/// <summary>
	/// Sets the path without the deletion and creation steps of InitSqlite, and opens nothing by
	/// itself.
	/// </summary>
	public static void SetPath(string _path)
	{
		woogichatDBFilePath = _path;
	}

	public void OpenDB()
	{
		// An empty path or an already open connection leaves db unchanged and only logs.
		if(isOpen ||  woogichatDBFilePath == ""){
			Debug.Log("woogichatDBFilePath = "+woogichatDBFilePath +"    isOpen = "+ isOpen);
			return ;
		}
		db = new SQLiteDB();
		db.Open(woogichatDBFilePath);
		isOpen = true;
	}

	/// <summary>
	/// The first call creates an unopened instance; callers still need InitSqlite or OpenDB before
	/// reading or writing.
	/// </summary>
	public static SQLiteAccess getInstance()
	{
		if(_instance == null)
		{
			Debug.Log("Connect SQLiteAccess ~~~~~~~~~~~~~  ");
			_instance = new SQLiteAccess();
		}
		return _instance;
	}

	public void CloseDB()
	{	
		// Only acts while open. Clearing _instance makes the next getInstance return a new,
		// unopened object.
		if(isOpen){
			if(db != null){
				db.Close();
			}			
			_instance = null;
			woogichatDBFilePath = "";
			db = null;
			isOpen = false;
		}
	}

	/////////////////////////////////////////////////////////////////////FOR Interaction////////////////////////////////////////
	//create table SLQ database
	public void CreateTable(string tableName, SQLiteParentClass spc, string[] indexNames = null)
	{
		// Unlike the other data methods, this one does not call OpenDB, so it needs an already
		// open connection.
		if(db == null){
            return;
		}
		if(!isOpen){
            return;
		}
		// Example: fields int id and string name give "CREATE TABLE IF NOT EXISTS t (id integer,
		// name text); ". The record class needs at least one public field, because getMemberType
		// returns null when there are none.
		string sqlAddTable = "CREATE TABLE IF NOT EXISTS "+ tableName + " (";
		string[] memberType = spc.getMemberType();
		string[] classMember = spc.getClassMember();
		for (int i = 0; i < memberType.Length -1; i++) {
			sqlAddTable += classMember[i]+" "+memberType[i] +", ";
		}
		// The last column is added without a trailing comma and closes the column list.
		sqlAddTable += classMember[memberType.Length -1] + " "+ memberType[memberType.Length -1]+ "); \n";

		if(indexNames != null &&  indexNames.Length > 0){
			foreach (string name in indexNames) {
				// Each index is named after the column it covers, so an index name always equals
				// its column name.
				sqlAddTable += "CREATE index "+ name + " on "+ tableName +"("+ name+");\n";
			}
		}
		// A single Step runs the statement, and Release frees it.
		SQLiteQuery q = new SQLiteQuery(db, sqlAddTable);
		q.Step();
		q.Release();
	}

	//when the app has some problem ,need delete some table especialy,it can use this method
	public void DeleteTable(string  tableName)
	{		
		if(db == null){
			OpenDB();
		}
		// Returns silently when the table is already absent.
		if(!isOpen || ! CheckTableExist(tableName)){
			return ;
		}
		string sqlDelTable = "DROP TABLE IF EXISTS "+ tableName +";";
		SQLiteQuery q = new SQLiteQuery(db, sqlDelTable);
		q.Step();
		q.Release();
	}
	//insert data into table(tableName) by spc
	public void InsertData(string tableName, SQLiteParentClass spc)
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen){
			return ;
		}
		// Example: fields id=3 and name "Bo" give "INSERT INTO t (id, name) VALUES(3,'Bo');".
		string sql = "INSERT INTO "+ tableName +" (";
		string[] classMember = spc.getClassMember();
		string[] memberValues = spc.getClassMemberValues();
		string[] memberType = spc.getMemberType();
		SQLiteQuery q;
		// Every column except the last takes a trailing comma; the last is appended separately
		// below.
		for (int i = 0; i < classMember.Length-1; i++) {
			sql += ""+ classMember[i]+", ";
		}
		sql += classMember[classMember.Length-1]+ ") VALUES(";
		for (int i = 0; i < classMember.Length-1; i++) {
			// Only text is quoted and escaped. Integer values are inserted as their ToString text;
			// double values are rewritten with a '.' decimal separator.
			if(memberType[i] =="text"){
				sql += "'"+ sqliteEscape(memberValues[i]) +"',";
			}else if(memberType[i] == "integer" || memberType[i] == "double"){
				sql += SqlNumber(memberType[i], memberValues[i]) +",";
			}
		}
		// The last value closes both the value list and the statement.
		if(memberType[classMember.Length-1] =="text"){
			sql += "'"+ sqliteEscape(memberValues[classMember.Length-1])+ "');";
		}else if(memberType[classMember.Length-1] == "integer" || memberType[classMember.Length-1] =="double"){
			sql += SqlNumber(memberType[classMember.Length-1], memberValues[classMember.Length-1])+ ");";
		}

		 q = null;
		// A column mismatch with the stored table shows up when the query is built. The table is
		// then dropped, and this row is not written.
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return;
		}
		q.Step();
		q.Release();	
	}

	/// <summary>
	/// Doubles single quotes to close string literals; the rest of the text is stored as it is.
	/// </summary>
	public static string sqliteEscape(string keyWord){			
		// Only single quotes are changed. Example: O'Brien becomes O''Brien. A null argument
		// throws, but getClassMemberValues turns null fields into "".
		keyWord = keyWord.Replace("'", "''");

		return keyWord;
	}

	private static string SqlLiteral(string value){
		// Null counts as an empty string, and the result is always quoted. Example: it's becomes
		// 'it''s'.
		return "'" + (value ?? "").Replace("'", "''") + "'";
	}

	/// <summary>
	/// Rewrites a double value, formatted in the current culture, as SQL numeric text.
	/// </summary>
	private static string SqlNumber(string type, string value){
		double d;
		// Example: in a culture with a decimal comma, "3,5" parses to 3.5 and becomes "3.5".
		// Integer values, and doubles that fail to parse, are returned unchanged.
		if(type == "double" && double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out d)){
			return d.ToString("R", CultureInfo.InvariantCulture);
		}
		return value;
	}

	
	//update the table
	public  void UpdateData(string tableName, string keyName, string keyValue, SQLiteParentClass sqlPC,string keyName2 = "", string keyValue2 = "")
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen){
			return ;
		}
		string[] classMember = sqlPC.getClassMember();
		string[] memberValues = sqlPC.getClassMemberValues();
		// Every column is written as quoted text whatever its declared type. SQLite's column
		// affinity then stores numeric text in integer columns as numbers.
		string sql = "UPDATE "+tableName + " SET "+ classMember[0] +" = '"+sqliteEscape(memberValues[0])+"'";
		for (int i =1; i < memberValues.Length; i++) {
			if(memberValues[i] !=null){
				sql += ", "+classMember[i] +" = '" +sqliteEscape(memberValues[i])+"'";
			}
		}
		// The second condition is added only when keyName2 is non-empty, so one key matches every
		// row with that value.
		sql += " WHERE "+keyName +"="+ SqlLiteral(keyValue);
		if(keyName2 !=""){
			sql += " and " + keyName2 + "="+SqlLiteral(keyValue2);
		}
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return;
		}
		q.Step();
		q.Release();
		
	}

	public void UpdateData(string tableName, string selectkey1, string selectvalue1, string cols, string colsvalues, string selectkey2, string seleckvalue2)
	{
		if (db == null) {
			OpenDB ();
		}

		if(!isOpen){
			return ;
		}


		// Sets one column on rows that match both keys; both keys are always used.
		string sql = "UPDATE " + tableName + " SET "+cols+" = " + SqlLiteral(colsvalues);

		sql += " WHERE " + selectkey1 + "=" + SqlLiteral(selectvalue1) + 
			" and " + selectkey2 + "=" + SqlLiteral(seleckvalue2);


		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return;
		}
		q.Step();
		q.Release();


	}

	public void UpdateData(string tableName, string selectkey1, string selectvalue1, List<string> cols, List<string> colsvalues)
	{
		// The list checks run before any opening. Empty or mismatched lists only log a warning and
		// change nothing.
		if (cols.Count <= 0) {
			Debug.LogWarning ("UpdateData error ! except : cols amount can't be 0"); 
			return;
		}

		if (cols.Count != colsvalues.Count) {
			Debug.LogWarning ("UpdateData error ! except : cols amount != colsvalues amount!");
			return;
		}

		if (db == null) {
			OpenDB ();
		}

		if(!isOpen){
			return ;
		}


		string sql = "UPDATE " + tableName + " SET ";
		// Example: cols [a,b] and values [1,x] give "UPDATE t SET a = '1' , b = 'x' WHERE k =
		// 'v'".
		for (int i = 0; i < cols.Count; i++) {
			sql = sql + cols [i] + " = " + SqlLiteral(colsvalues [i]);
			if (i != cols.Count-1) {
				sql += " , ";
			}
		}

		sql += " WHERE " + selectkey1 + " = " + SqlLiteral(selectvalue1);

		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return;
		}
		q.Step();
		q.Release();
	}

	/// <summary>
	///  delete data
	/// </summary>
	/// <param name="tableName">Table name.</param>
	/// <param name="selectkey1">Selectkey1. like 'userId',now is sender</param>
	/// <param name="selectValue1">Selectvalue1. sender value</param>
	/// <param name="selectKey2">Selectkey2. like 'timestamp',now is sendtime</param>
	/// <param name="selectValue2">Selectvalue2.sendtime value</param>
	public void DeleteData(string tableName,string selectkey1, string selectValue1, string selectKey2 = "", string selectValue2 = "")
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen){
			return ;
		}				
		// A missing table returns silently. Unlike the update methods, an error while building the
		// query is not caught here.
		if(!CheckTableExist(tableName)){
			return ;
		}
		// Deletes every row that matches the key or keys, not just the first one.
		string sql = "DELETE FROM "+tableName +" WHERE "+selectkey1+" = "+SqlLiteral(selectValue1);
		if(selectKey2 != ""){
			sql +=" and "+selectKey2 + " = "+ SqlLiteral(selectValue2)  ;
		}

		SQLiteQuery q = new SQLiteQuery(db, sql);
		q.Step();
		q.Release();	
	}

	public void DeleteAllData(string tableName, string keyName = "", string keyValue = "")
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen){
			return ;
		}	
		// With no keyName, every row is removed but the table itself is kept.
		string sql = "DELETE FROM "+tableName;
		if(keyName != ""){

			sql = sql + " where " + keyName +"=" + SqlLiteral(keyValue);
		}
		SQLiteQuery q = new SQLiteQuery(db, sql);
		q.Step();
		q.Release();	
	}

	/// <summary>
	///  select one data from database
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="tableName">Table name.</param>
	/// <param name="selectkey1">Selectkey1. like 'userId'</param>
	/// <param name="selectValue1">Selectvalue1. userId value</param>
	/// <param name="col">Col you want to get. like 'userName'</param>
	/// <param name="selectkey2">Selectkey2.if you only have one key,you can put"".</param>
	/// <param name="selectValue2">Selectvalue2.if you only have one key,you can put "".</param>
	public T ReadData<T>(string tableName, string selectkey1, string selectValue1, string col, string selectkey2 = "", string selectValue2 = "")
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen){
			return default(T);
		}				
		string sql = "SELECT " + col + " FROM " + tableName + " WHERE " + selectkey1 + "=" + SqlLiteral(selectValue1) + " ";
		if(selectkey2 != ""){
			sql += " and "+selectkey2 +  "=" + SqlLiteral(selectValue2);
		}
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return default(T);
		}
		T readVal = default(T);
		// When several rows match, the last row's value is returned. When none match, default(T)
		// is returned.
		while(q.Step())
		{

			// Types other than string, int and double leave default(T). A failed conversion is
			// swallowed, and the value from the previous row is kept.
			try{
				if (typeof(T)== typeof(string))
				{
					readVal  = (T)Convert.ChangeType(q.GetString(col), typeof(T));
				}
				else if (typeof(T)== typeof(int))
				{
					readVal  = (T)Convert.ChangeType(q.GetInteger(col), typeof(T));
				}
				else if (typeof(T) == typeof(double))
				{
					readVal  = (T)Convert.ChangeType(q.GetDouble(col), typeof(T)); 
				}
			}catch{

			}
		}		
		q.Release();
		return readVal; 

	}

	/// <summary>
	/// Reads the data just like the SelectData
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="tableName">Table name.</param>
	/// <param name="keyName">Key name like "userId". if you have one key ,put what name you want </param>
	/// <param name="keyValue">Key value like 39281979. if you have one key,put 0 .</param>
	/// <param name="sqlPC">Sql PC class name</param>
	/// <param name="keyName2">Key name2.if you only have one key,you can put"".</param>
	/// <param name="keyValue2">Key value2.if you only have one key,you can put 0.</param>
	public T ReadData<T>(string tableName, string keyName, string keyValue, SQLiteParentClass sqlPC, string keyName2 = "", string keyValue2 = "")
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen || ! CheckTableExist(tableName)){
			return default(T);
		}		
		string [] classMember = sqlPC.getClassMember();
		string [] memberType = sqlPC.getMemberType();
		// Columns are selected in field order, so each index of reStringArr lines up with
		// classMember and memberType.
		string sql = "SELECT " + classMember[0];
		for (int i = 1; i < classMember.Length; i++) {
			sql += ", "+ classMember[i];
		}
		sql += " FROM "+tableName + " WHERE "+ keyName + "=" +SqlLiteral(keyValue);
		if(keyName2 != ""){
			sql += " and " + keyName2 + "="+ SqlLiteral(keyValue2);
		}
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return default(T);
		}	
		string [] reStringArr = new string[classMember.Length];
		// The last matching row wins. With no match the array stays all null and is still passed
		// to AssignValue.
		while(q.Step())
		{			
			for(int i =0 ; i < classMember.Length; i++){
				if(memberType[i] == "integer"){
					reStringArr[i] = q.GetInteger(classMember[i]).ToString();
				}else if(memberType[i] == "double"){
					reStringArr[i]  = q.GetDouble(classMember[i]).ToString();
				}else{
					reStringArr[i] = q.GetString(classMember[i]);
				}
			}			
		}		
		// Convert.ChangeType passes a non-convertible object through only when T is exactly its
		// runtime type. The base AssignValue returns null.
		T reData = (T)Convert.ChangeType(sqlPC.AssignValue(reStringArr),typeof(T));		
		q.Release();
		return reData; 
	}

	/// <summary>
	/// like reutrn a list
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="tableName">Table name.</param>
	/// <param name="getData">Get data.like "userId"</param>
	/// <param name="sqlPC">Sql PC class name</param>
	/// <param name="keyName">Key name.if you don't have the key you don't need keyName and keyvalue</param>
	/// <param name="keyValue">Key value.</param>
	public List<T> ReadData<T>(string tableName, string getData, SQLiteParentClass sqlPC, string keyName  = "",string keyValue  = "")
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen|| ! CheckTableExist(tableName)){
			return new List<T>();
		}
		List<T> reList = new List<T>();
		string [] classMember = sqlPC.getClassMember();
		string [] memberType = sqlPC.getMemberType();			
		string sql = "SELECT * from "+tableName;
		if(keyName != ""){
			sql += " where "+ keyName+"=" + SqlLiteral(keyValue);
		}		
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return new List<T>();
		}
		// The reader is chosen by matching getData against the field names. If no field matches,
		// type stays "" and every row adds an empty string converted to T.
		string type = "";
		for (int i = 0; i < classMember.Length; i++) {
			if(classMember[i] == getData){
				type = memberType[i];
			}
		}		
		string reString = "";
		while(q.Step())
		{
			if(type == "integer"){
				reString = q.GetInteger(getData).ToString();
			}else if(type == "double"){
				reString = q.GetDouble(getData).ToString();
			}else if(type == "text"){
				reString = q.GetString(getData);
			}else{
				reString = "";
			}
			// T must accept the column text. Example: "42" becomes 42 when T is int.
			T data = (T)Convert.ChangeType(reString,typeof(T));
			reList.Add(data);
		}		
		q.Release();
		return reList; 
	}

	/// <summary>
	/// Reads the data get a list
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="tableName">Table name.</param>
	/// <param name="sqlPC">Sql PC class name</param>
	/// <param name="keyName">Key name.if you don't have the key you don't need keyName and keyvalue</param>
	/// <param name="keyValue">Key value. put "" if you want had keyValue</param>
	public List<T> ReadData<T>(string tableName, SQLiteParentClass sqlPC,string keyName  = "",string keyValue  = "" )
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen|| ! CheckTableExist(tableName)){
			return new List<T>();
		}
		List<T> reList = new List<T>();
		string [] classMember = sqlPC.getClassMember();
		string [] memberType = sqlPC.getMemberType();	
		string sql = "SELECT * from "+tableName;
		if(keyName != ""){
			// An empty keyValue compares the key with the number 0 rather than with ''.
			if(keyValue == ""){
				sql += " where "+ keyName+"=0" ;
			}else{
				sql += " where "+ keyName+"=" + SqlLiteral(keyValue);
			}
		}
		else{
			// Without a key the rows are sorted by a column named time, newest first. The table
			// needs that column, or building the query fails and the table is dropped.
			sql += " order by time desc";
		}		
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return new List<T>();
		}
		// One array is reused for every row, so AssignValue must copy the values rather than keep
		// the array.
		string [] reStringArr = new string[classMember.Length];
		while(q.Step())
		{
			for (int i = 0; i < classMember.Length; i++) 
			{
				if(memberType[i] == "integer"){
					reStringArr[i] = q.GetInteger(classMember[i]).ToString();
				}else if(memberType[i] == "double"){
					reStringArr[i] = q.GetDouble(classMember[i]).ToString();
				}else{
					reStringArr[i] = q.GetString(classMember[i]);
				}
			}						
			T data = (T)Convert.ChangeType(sqlPC.AssignValue(reStringArr),typeof(T));
			reList.Add(data);
		}		
		q.Release();
		return reList; 
	}

	/// <summary>
	/// Reads all.
	/// </summary>
	/// <returns>The all.</returns>
	/// <param name="tableName">Table name.</param>
	/// <param name="sqlPC">Sql PC class name</param>
	/// <param name="orderValue">Order value name.</param>
	/// <param name="isDesc">If set to <c>true</c> this is a Desc.and the  last half paramter can be null</param>
	public List<T> ReadAll<T>(string tableName, SQLiteParentClass sqlPC, string orderValue = "", bool isDesc = true)
	{

		if(db == null){
			OpenDB();
		}
		if(!isOpen || ! CheckTableExist(tableName)){
			return new List<T>();
		}
		List<T> reList = new List<T>();
		string [] classMember = sqlPC.getClassMember();
		string [] memberType = sqlPC.getMemberType();

		string sql = "SELECT * FROM " + tableName;
		// An empty orderValue leaves the rows in the order SQLite returns them.
		if(orderValue != ""){
			if(isDesc){
				sql += " order by "+orderValue +" desc";
			}else{
				sql += " order by "+orderValue +" asc";
			}
		}

		string[] reStringArr = new string[classMember.Length];
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception) {
			DeleteTable (tableName);
			return new List<T>();
		}
		while(q.Step())
		{			
			for(int i =0; i < classMember.Length; i++){
				if(memberType[i] == "integer"){
					reStringArr[i] = q.GetInteger(classMember[i]).ToString();
				}else if(memberType[i] == "double"){
					reStringArr[i] = q.GetDouble(classMember[i]).ToString();
				}else{
					reStringArr[i] = q.GetString(classMember[i]);
				}
			}
			T data = (T)Convert.ChangeType(sqlPC.AssignValue(reStringArr),typeof(T));
			reList.Add(data);
		}	
		q.Release();
		return reList; 
	}
	//////////////// OTHER ////////
	//this check is the tableName exist
	public  bool CheckTableExist (string tableName)
	{
		if(db == null){
			OpenDB();
		}
		// The query reads sqlite_master. The result is true only when a stored table name equals
		// tableName exactly as given.
		string sql ="SELECT name FROM sqlite_master WHERE type='table' AND name="+SqlLiteral(tableName)+";";

		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch {
			return false;
		}	
		string re = "";
		while(q.Step()) {			
			re = q.GetString("name");
		}
		q.Release();
		return (re == tableName); 
	}
	//check data is exist
	public  bool CheckDataExist(string tableName, string keyName, string keyValue, string keyNmae2 = "", string keyValue2= "")
	{
		if(db == null){
			OpenDB();
		}
		bool reBool = false;
		// There is no table or open check here. A missing table makes building the query fail,
		// DealErrorTable then finds nothing to drop, and the result is false.
		string sql = "SELECT COUNT(*) FROM "+tableName + " where "+ keyName + "="+SqlLiteral(keyValue);
		if(keyNmae2 != ""){
			sql +=" and "+keyNmae2 + "="+ SqlLiteral(keyValue2);
		}
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return false;
		}		
		// Stays -1 when no row comes back, which also yields false; only a count above zero yields
		// true.
		int reCount = -1;
		while(q.Step()) {
			reCount = q.GetInteger("COUNT(*)");
		}
		q.Release();
		if(reCount>0){
			reBool = true;
		}
		return reBool;
	}

	public int GetDataCount(string tableName,string keyName1, string keyValue1, string keyName2 = "", string keyValue2 = "")
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen || !CheckTableExist(tableName)){
			return 0;
		}	
		int re = 0;
		string sql = "SELECT COUNT(*) from "+tableName +" where " + keyName1 +" = " + SqlLiteral(keyValue1);
		if(keyName2 != ""){
			sql += " and "+ keyName2  +" = "+ SqlLiteral(keyValue2);
		}
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return 0;
		}		
			// A read error is swallowed, and re keeps 0 or the last count read.
			while(q.Step()) {
			try{	
				re = q.GetInteger("COUNT(*)");
			}catch{
				
			}				
		}
		q.Release();
		return re;
	}

	public int SumCount(string tableName, string keyName = "*"){
		if(db == null){
			OpenDB();
		}
		if(!isOpen || !CheckTableExist(tableName)){
			return 0;
		}

		// The column name is double-quoted, and the same expression text is used below as the
		// result column name when reading.
		string sql = "SELECT SUM(\""+keyName+"\") from "+tableName;
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return 0;
		}
		// Stays -1 only if no row is returned; a read error gives 0.
		int re = -1;
		while(q.Step()) {
			try{	
				re = q.GetInteger("SUM(\""+keyName+"\")");
			}catch{
				re = 0;
			}				
		}
		q.Release();
		return re;

	}

	/// <summary>
	/// Gets the data count.
	/// </summary>
	/// <returns>The data count.</returns>
	/// <param name="tableName">Table name.</param>
	public int GetTableDataCount(string tableName)
	{
		if(db == null){
			OpenDB();
		}
		if(!isOpen || !CheckTableExist(tableName)){
			return 0;
		}
		int re = 0;

		if(!CheckTableExist(tableName)){
			return re;
		}
		string sql = "SELECT COUNT(*) from "+tableName;
		SQLiteQuery q = new SQLiteQuery(db, sql);
		while(q.Step()) {
			try{	
				re = q.GetInteger("COUNT(*)");
			}catch{
				re = 0;
			}				
		}
		q.Release();
		return re;
	}

	public string GetAimData(string tableName, string keyName, SQLiteParentClass spc, int aim = 0, string end = "", bool isNeedSystemMsg = true){
		if(db == null){
			OpenDB();
		}
		if(!isOpen || !CheckTableExist(tableName)){
			return "0";
		}	
		// Returns the keyName value, as text, of the row at offset aim in descending keyName
		// order. Example: aim 2 gives "limit 2,1", the third row. It returns "0" when there is
		// nothing to read.
		string re = "0";
		string[] classMember = spc.getClassMember();
		string [] memberType = spc.getMemberType();	
		if(!CheckTableExist(tableName)){
			return re;
		}
		string sql = "";
		if(end != ""){
			// end is parsed with the current culture but inserted into the SQL as the original
			// text. Example: 5 counted rows and aim 7 give aim 4; 0 counted rows give aim 0.
			int resCount = GetAimRangeCountWithoutSendFail(tableName, keyName, double.Parse(end));
			if(resCount <= aim && resCount > 0){
				aim = resCount-1;
			}else if(resCount <= aim){
				aim = 0;
			}
			// When isNeedSystemMsg is false, only rows with initiator > 0 are considered.
			if(isNeedSystemMsg == true){
				sql = "SELECT * FROM " + tableName +" where "+keyName+"<="+end+" order by "+keyName+" desc limit " + aim +",1";
			}else{
				sql = "SELECT * FROM " + tableName +" where initiator>0 and "+keyName+"<="+end+" order by "+keyName+" desc limit " + aim +",1" ;
			}
		}else{
			if(isNeedSystemMsg == true){
				sql = "SELECT * FROM " + tableName +" order by "+keyName+" desc limit " + aim +",1";
			}else{
				sql = "SELECT * FROM " + tableName +" where initiator>0 order by "+keyName+" desc limit " + aim +",1";
			}
		} 
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return re;
		}
		while(q.Step()) {
			try{
				// keyName's field type decides which reader is used. If keyName is not a field of
				// spc, re stays "0".
				for(int i = 0; i <  classMember.Length; i++){
					if(classMember[i] == keyName && memberType[i] == "integer" ){
						re = q.GetInteger(keyName).ToString();
					}else if(classMember[i] == keyName && memberType[i] == "text" ){
						re = q.GetString(keyName);
					}else if(classMember[i] == keyName && memberType[i] == "double" ){
						re = q.GetDouble(keyName).ToString();
					}
				}
			}catch(Exception ex){
				Debug.LogException(ex);
			}
		}
		q.Release();
		return re;
	}
	/// <summary>
	/// Gets the aim range count except send fail msgs.
	/// if you wanna get the count 1~1000,you can get (1,1000)
	/// </summary>
	/// <returns>The aim range count.</returns>
	/// <param name="tableName">Table name.</param>
	/// <param name="keyName">Key name.</param>
	/// <param name="end">End.</param>
	/// <param name="start">Start.</param>
	public int GetAimRangeCountWithoutSendFail(string tableName, string keyName, double end,double start = 0){
		if(db == null){
			OpenDB();
		}
		if(!isOpen || !CheckTableExist(tableName)){
			return 0;
		}	
		int re = 0;
		string sql = "";
		// start 0 means no lower bound. Example: end 1000 and start 1 count rows with 1 <= keyName
		// <= 1000, initiator > 0, and msgId other than 0 and -1.
		if(start != 0){
			sql = "select count(*) from (select * from "+tableName+" where initiator>0 and "+keyName+
				"<="+end.ToString("R", CultureInfo.InvariantCulture)+" and "+keyName+">="+start.ToString("R", CultureInfo.InvariantCulture) +" and msgId != 0 and msgId != -1 order by "+keyName+" desc )";
		}else{
			sql = "select count(*) from (select * from "+tableName+" where initiator>0 and "+keyName+"<="+end.ToString("R", CultureInfo.InvariantCulture)+" and msgId != 0 and msgId != -1)";
		}
		SQLiteQuery q = null;
		try {
			q = new SQLiteQuery(db, sql);
		} catch (Exception ex) {
			DealErrorTable (tableName, ex);
			return 0;
		}
		while(q.Step()) {
			try{	
				// The column name must match the query's expression text exactly, which is
				// lowercase count(*) here.
				re = q.GetInteger("count(*)");
			}catch{

			}				
		}
		q.Release();
		return re;
	}



	/// <summary>
	/// Logs the exception and drops the whole table. Callers then return their default value, and
	/// the table is recreated with the record's current fields on the next CreateTable.
	/// </summary>
	private void DealErrorTable(string tableName, Exception ex){
		Debug.Log ("Get sqlite data error:The table have not the column! table name:["+tableName+"]\n       ERROR:"+ex);
		DeleteTable (tableName);
	}
}
