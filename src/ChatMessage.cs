using UnityEngine;
using ExitGames.Client.Photon;

public class ChatMessage {
	public double		sendTime 	= -1;
	public int 			playerID	= -1;
	public string 		message 	= string.Empty;

	/// <summary>
	/// The short keys T, PID and MS must match those read back in GetInfoUnhashed.
	/// </summary>
	public Hashtable GetInfoHashed() { 
		Hashtable properties = new Hashtable();
		properties.Add ("T", 		sendTime);
		properties.Add ("PID", 	playerID);
		properties.Add ("MS", 			message);

		return properties;
	}

	/// <summary>
	/// A missing or wrongly typed entry makes the cast throw, so every sender must supply all three
	/// keys.
	/// </summary>
	public static ChatMessage GetInfoUnhashed (Hashtable hashtable) {
			object msgT;
			ChatMessage ms=new ChatMessage();
				
			hashtable.TryGetValue("T", out msgT);
			ms.sendTime=(double)msgT;
				
			hashtable.TryGetValue("PID", out msgT);
			ms.playerID = (int)msgT;

			hashtable.TryGetValue("MS", out msgT);
			ms.message = (string)msgT;

			return ms;
	}
}
