/*
 * Turns a message id into its constant's name for logging.
 */
using UnityEngine;
public class Raven_Messages
{
	public Raven_Messages ()
	{
	}

	public static string MessageToString (message_type msg)
	{
		// Msg_Blank has no case, so it falls to the default text, as does any unknown id.
		switch (msg.id) {
		case message_type.Msg_PathReady: 
			return "Msg_PathReady";
		case message_type.Msg_NoPathAvailable: 
			return "Msg_NoPathAvailable";
		case message_type.Msg_TakeThatMF: 
			return "Msg_TakeThatMF";
		case message_type.Msg_YouGotMeYouSOB: 
			return "Msg_YouGotMeYouSOB";
		case message_type.Msg_GoalQueueEmpty: 
			return "Msg_GoalQueueEmpty";
		case message_type.Msg_OpenSesame: 
			return "Msg_OpenSesame";
		case message_type.Msg_GunshotSound: 
			return "Msg_GunshotSound";
		case message_type.Msg_UserHasRemovedBot: 
			return "Msg_UserHasRemovedBot";
		default:
			return "Undefined message!";
		}
	}
}
