/// <summary>
/// Event callback signatures: one receives a CEvent argument, the other takes none.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);

public delegate void EventHandlerFunction();
