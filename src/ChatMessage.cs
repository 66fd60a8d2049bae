/*
 * Converts a chat message to and from a Photon Hashtable under the short keys T, PID and MS, so
 * both methods must use the same keys.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class ChatMessage {
	public double		sendTime 	= -1;
	public int 			playerID	= -1;
	public string 		message 	= string.Empty;

	public Hashtable GetInfoHashed() { 
		Hashtable properties = new Hashtable();
		properties.Add ("T", 		sendTime);
		properties.Add ("PID", 	playerID);
		properties.Add ("MS", 			message);

		return properties;
	}

	public static ChatMessage GetInfoUnhashed (Hashtable hashtable) {
			object value;
			ChatMessage ms=new ChatMessage();
				
			// A missing key leaves value null, and the cast to double or int then throws.
			hashtable.TryGetValue("T", out value);
			ms.sendTime=(double)value;
				
			hashtable.TryGetValue("PID", out value);
			ms.playerID = (int)value;

			hashtable.TryGetValue("MS", out value);
			ms.message = (string)value;

			return ms;
	}
}
