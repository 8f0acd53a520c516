/*
 * Holds one news entry's id, sender, time, type, read and shown flags, coins, honor points, both
 * damage values and the attackerWon code. One constructor takes server data with the read and
 * shown flags passed separately. The other reads locally saved data that includes MSG_READ and
 * MSG_SHOWN. ConvertToDictionary writes the same keys that the second constructor reads, so an
 * entry survives a save and reload.
 */
using UnityEngine;
using System.Collections.Generic;

public class mNews {

	//Basic News elements
	protected string newsId 			= string.Empty;							// Message id.
	protected string username 			= string.Empty;
	protected string timestamp			= string.Empty;							// Message timestamp.
	protected int type 			= -1;							// type of message server,encounter,battle win,battle loss.
	protected bool read 			= false;						// Message has been read by user or not.
	protected bool shown 			= false;						// Message has been shown to user or not.
	
	protected int coins			= -1;														// Messages containing coins and honor point info
	protected int honorPoints	= -1;														// Messages containing coins and honor point info
	protected float attackerHealthDamage = 0;												// Messages containing attacker damage
	protected float defenderHealthDamage = 0;												// Messages containing defender damage
	/// <summary>
	/// The default matches the value the parameterless constructor assigns.
	/// </summary>
	protected string attackerWon = "5003";

	/// <summary>
	/// Reassigns the initializer values, so -1 marks unset ints and "5003" is the default
	/// AttackerWon.
	/// </summary>
	public mNews () {
		
		newsId = string.Empty;
		username = string.Empty;
		timestamp = string.Empty;
		type = -1;
		read = false;
		shown = false;
		coins =	-1;
		honorPoints = -1;
		attackerHealthDamage = 0;
		defenderHealthDamage = 0;
		attackerWon = "5003";
	}
	// Companion constructors

	public mNews(Dictionary<string,object> dict,bool msgRead,bool msgShown)
	{
		// Every field is overwritten from the dictionary here, so the -1 and "5003" defaults apply
		// only to the parameterless constructor.
		newsId 			= GenericHelper.GetString("i163" ,dict);
		username 		= GenericHelper.GetString("i31" ,dict);
		timestamp 		= GenericHelper.GetString("i68" ,dict);
		type 			= GenericHelper.GetInt("i151" ,dict);
		read 			= msgRead;
		shown			= msgShown;
		coins			= GenericHelper.GetInt("i22" ,dict);
		honorPoints		= GenericHelper.GetInt("i3245" ,dict);
		attackerHealthDamage            = GenericHelper.GetFloat("i3212" ,dict);
		defenderHealthDamage            = GenericHelper.GetFloat("i3213" ,dict);
		attackerWon            = GenericHelper.GetString("i146" ,dict);
	}
	
	// useful when we reconstruct from user memory data
	public mNews(Dictionary<string,object> dict) 
	{
		// read and shown come from the MSG_ keys written by ConvertToDictionary.
		newsId 			= GenericHelper.GetString("i163" ,dict);
		username		= GenericHelper.GetString("i31" ,dict);
		timestamp 		= GenericHelper.GetString("i68" ,dict);
		type 			= GenericHelper.GetInt("i151" ,dict);
		read		 	= GenericHelper.GetBool("MSG_READ" ,dict);
		shown			= GenericHelper.GetBool("MSG_SHOWN" ,dict);
		coins			= GenericHelper.GetInt("i22" ,dict);
		honorPoints		= GenericHelper.GetInt("i3245" ,dict);
		attackerHealthDamage            = GenericHelper.GetFloat("i3212" ,dict);
		defenderHealthDamage            = GenericHelper.GetFloat("i3213" ,dict);
		attackerWon            = GenericHelper.GetString("i146" ,dict);
	}
	// Getters and setters

	public string NewsId {
		get {
			return newsId;
		}
		set {
			newsId = value;
		}
	}
		
	public string Username {
		get {
			return username;
		}
		set {
			username = value;
		}
	}
	
	public string Timestamp {
		get {
			return timestamp;
		}
		set {
			timestamp = value;
		}
	}
	
	public int Type {
		get {
			return type;
		}
		set {
			type = value;
		}
	}
	
	public bool Read{
		get {
			return read;
		}
		set {
			read = value;
		}
	}
	public bool Shown {
		get {
			return shown;
		}
		set {
			shown = value;
		}
	}
	
	public int Coins
	{
		get
		{
			return coins;
		}
		set
		{
			 coins = value;
		}
	}
	public int HonorPoints
	{
		get
		{
			return honorPoints;
		}
		set
		{
			 honorPoints = value;
		}
	}
	public float AttackerHealthDamage
	{
		get
		{
			return attackerHealthDamage;
		}
		set
		{
			 attackerHealthDamage = value;
		}
	}
	public float DefenderHealthDamage
	{
		get
		{
			return defenderHealthDamage;
		}
		set
		{
			 defenderHealthDamage = value;
		}
	}
	public string AttackerWon
	{
		get
		{
			return attackerWon;
		}
		set
		{
			 attackerWon = value;
		}
	}
	
	
	/// <summary>
	/// Builds a new dictionary on each call. type, coins and honor points stay boxed ints, and the
	/// damages stay boxed floats.
	/// </summary>
	public Dictionary<string,object> ConvertToDictionary () {
		
		Dictionary<string,object> dict = new Dictionary<string,object>();
		
		dict.Add ("i163",newsId);
		dict.Add ("i31",username);
		dict.Add ("i68",timestamp);
		dict.Add ("i151",type);
		dict.Add ("MSG_READ",read);
		dict.Add ("MSG_SHOWN",shown);
		dict.Add ("i22",coins);
		dict.Add ("i3245",honorPoints);
		dict.Add ("i3212",attackerHealthDamage);
		dict.Add ("i3213",defenderHealthDamage);		
		dict.Add ("i146",attackerWon);		
		return dict;
	}
	
}
