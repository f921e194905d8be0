/// <summary>
/// Types named only in the signatures of the callback interfaces in GameInterfaceDefine.cs; nothing in
/// the game fills them in yet.
/// </summary>
public class CollisionData { }
public class ClientInfo { }
public class HttpRequest { }
public class XCItemBase { }
public class DLPropTotalInfo { }
public class UIScratchTicketList { }
public class UIScratchTicket { }
public class TaskLevelData { }
