/// <summary>
/// The data that DataEventHandlerFunction handlers receive.
/// </summary>
public class CEvent {
}
