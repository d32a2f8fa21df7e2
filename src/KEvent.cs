/// <summary>
/// Pairs an integer event id with an optional data object, which the one-argument constructor
/// leaves null.
/// </summary>
public class KEvent  {
        public int eventId; //eventID
        public object dataObject; //event data
        
        public KEvent(int eventId) {
            this.eventId = eventId;
            dataObject = null;
        }
        
        public KEvent(int eventId, object obj) {
            this.eventId = eventId;
            dataObject = obj;
        }
    }
