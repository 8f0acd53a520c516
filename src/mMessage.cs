/*
 * Holds one inbox message read from a server dictionary keyed by codes such as i780, i31 and i431,
 * and writes it back in the same shape through ConvertToDictionary. The body and subject are
 * stored either as plain strings or as per-language dictionaries. The six player-stat fields are
 * filled only for messages of type "7". ConvertToDictionary stores the read flag under MSG_READ,
 * which the one-argument constructor reads back, so a converted dictionary can be turned into a
 * message again through that constructor.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class mMessage {
	
	#region Fields
	protected string messageId;
	protected string username;
	protected string message;
	protected string subject;
	/// <summary>
	/// Non-null only when the server sent a dictionary instead of a string, and the views then
	/// prefer it over the plain field.
	/// </summary>
	protected Dictionary<string, object> multiLingualMessage;
	protected Dictionary<string, object> multiLingualSubject;
	protected string type;
	protected string timestamp;
	protected bool read;
	
	// Alliance Join Request data
	protected string level;
	protected string fightsWon;
	protected string defenseScore;
	protected string armySize;
	protected string warPoints;
	protected string bountyKills;
	#endregion
	
	
	#region Accessors
	public string MessageId {
		get {
			return this.messageId;
		}
		set {
			messageId = value;
		}
	}
	
	public string Username {
	    get {
			return this.username;
		}
		set {
			username = value;
		}
	}
	
	public string Message {
	    get {
			return this.message;
		}
		set {
			message = value;
		}
	}
	
	public string Subject {
	    get {
			return this.subject;
		}
		set {
			subject = value;
		}
	}
	
	public string Type {
	    get {
			return this.type;
		}
		set {
			type = value;
		}
	}
	
	public string Timestamp {
	    get {
			return this.timestamp;
		}
		set {
			timestamp = value;
		}
	}
	
	/// <summary>
	/// Taken from the caller or from MSG_READ; the inbox view uses it to choose the row sprite.
	/// </summary>
	public bool Read {
	    get {
			return this.read;
		}
		set {
			read = value;
		}
	}
	
	public string Level {
	    get {
			return this.level;
		}
		set {
			level = value;
		}
	}
	
	public string FightsWon {
	    get {
			return this.fightsWon;
		}
		set {
			fightsWon = value;
		}
	}
	
	public string DefenseScore {
	    get {
			return this.defenseScore;
		}
		set {
			defenseScore = value;
		}
	}
	
	public string ArmySize {
	    get {
			return this.armySize;
		}
		set {
			armySize = value;
		}
	}
	
	public string WarPoints {
	    get {
			return this.warPoints;
		}
		set {
			warPoints = value;
		}
	}
	
	public string BountyKills {
	    get {
			return this.bountyKills;
		}
		set {
			bountyKills = value;
		}
	}
	
	public Dictionary<string, object> MultiLingualMessage {
	    get {
			return this.multiLingualMessage;
		}
		set {
			multiLingualMessage = value;
		}
	}
	
	public Dictionary<string, object> MultiLingualSubject {
	    get {
			return this.multiLingualSubject;
		}
		set {
			multiLingualSubject = value;
		}
	}
	#endregion
	
	#region Constructors
	/// <summary>
	/// Starts every string field empty and leaves both multilingual dictionaries null, so the views
	/// use the plain fields.
	/// </summary>
	public mMessage () {
		this.messageId = string.Empty;
		this.username = string.Empty;
		this.message = string.Empty;
		this.subject = string.Empty;
		this.type = string.Empty;
		this.timestamp = string.Empty;
		this.read = false;
		this.level = string.Empty;
		this.fightsWon = string.Empty;
		this.defenseScore = string.Empty;
		this.armySize = string.Empty;
		this.warPoints = string.Empty;
		this.bountyKills = string.Empty;
	}
	
	/// <summary>
	/// Builds from a server dictionary with the read state supplied by the caller; when i431 or
	/// i433 holds a dictionary, the matching plain field is left null rather than empty.
	/// </summary>
	public mMessage (Dictionary<string, object> dict, bool msgRead) {
		this.messageId = GenericHelper.GetString("i780", dict);
		this.username = GenericHelper.GetString("i31", dict);
		this.type = GenericHelper.GetString("i435", dict);
		if (GenericHelper.GetDictionary("i431", dict) != null) {
			this.MultiLingualMessage = GenericHelper.GetDictionary("i431", dict);
		} else {
			this.message = GenericHelper.GetString("i431", dict);
		}
		if (GenericHelper.GetDictionary("i433", dict) != null) {
			this.MultiLingualSubject = GenericHelper.GetDictionary("i433", dict);
		} else {
			this.subject = GenericHelper.GetString("i433", dict);
		}
		this.timestamp = GenericHelper.GetString("i59", dict);
		this.read = msgRead;
		
		// Stats are read only for type "7", and for other types these fields stay null.
		if (this.type == "7") {
			this.level = GenericHelper.GetString("i28", dict);
			this.fightsWon = GenericHelper.GetString("i27", dict);
			this.defenseScore = GenericHelper.GetString("i138", dict);
			this.armySize = GenericHelper.GetString("i15", dict);
			this.warPoints = GenericHelper.GetString("i455", dict);
			this.bountyKills = GenericHelper.GetString("i24", dict);
		}
	}
	
	/// <summary>
	/// Same parsing as the constructor above, except that the read state comes from the MSG_READ
	/// entry that ConvertToDictionary writes.
	/// </summary>
	public mMessage (Dictionary<string, object> dict) {
		this.messageId = GenericHelper.GetString("i780", dict);
		this.username = GenericHelper.GetString("i31", dict);
		this.type = GenericHelper.GetString("i435", dict);
		if (GenericHelper.GetDictionary("i431", dict) != null) {
			this.multiLingualMessage = GenericHelper.GetDictionary("i431", dict);
		} else {
			this.message = GenericHelper.GetString("i431", dict);
		}
		if (GenericHelper.GetDictionary("i433", dict) != null) {
			this.multiLingualSubject = GenericHelper.GetDictionary("i433", dict);
		} else {
			this.subject = GenericHelper.GetString("i433", dict);
		}
		this.timestamp = GenericHelper.GetString("i59", dict);
		this.read = GenericHelper.GetBool("MSG_READ", dict);
		
		if (this.type == "7") {
			this.level = GenericHelper.GetString("i28", dict);
			this.fightsWon = GenericHelper.GetString("i27", dict);
			this.defenseScore = GenericHelper.GetString("i138", dict);
			this.armySize = GenericHelper.GetString("i15", dict);
			this.warPoints = GenericHelper.GetString("i455", dict);
			this.bountyKills = GenericHelper.GetString("i24", dict);
		}
	}
	#endregion
	
	#region Conversions
	/// <summary>
	/// Writes whichever form of subject and body is held, preferring the dictionary, under the key
	/// it was read from, and adds the stat entries only for type "7", matching what the
	/// constructors read.
	/// </summary>
	public Dictionary<string, object> ConvertToDictionary () {
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("i780", this.messageId);
		dict.Add("i31", this.username);
		if (this.multiLingualSubject == null) {
			dict.Add("i433", this.subject);
		} else {
			dict.Add("i433", this.multiLingualSubject);
		}
		if (this.multiLingualMessage == null) {
			dict.Add("i431", this.message);
		} else {
			dict.Add("i431", this.multiLingualMessage);
		}
		dict.Add("i435", this.type);
		dict.Add("i59", this.timestamp);
		dict.Add("MSG_READ", this.read);
		
		if (this.type == "7") {
			dict.Add("i28", this.level);
			dict.Add("i27", this.fightsWon);
			dict.Add("i138", this.defenseScore);
			dict.Add("i15", this.armySize);
			dict.Add("i455", this.warPoints);
			dict.Add("i24", this.bountyKills);
		}
		
		return dict;
	}
	#endregion
}
