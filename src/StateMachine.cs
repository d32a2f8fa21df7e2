/// <summary>
/// State machine of a computer player (AIPlayer.getFSM); AIPlayer thinks through Goal_Think instead.
/// </summary>
public class StateMachine<T>
{
}
