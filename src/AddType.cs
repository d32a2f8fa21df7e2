// exchange kinds asked for with GetInfoExchange (svc 70)
public enum AddType
{
	TYPE_GOLD = 1,
	TYPE_STAMINA = 2,
	TYPE_ATOMIC = 3
}
