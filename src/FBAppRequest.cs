/// <summary>
/// Request action kinds and request states, each numbered implicitly from zero in declaration
/// order.
/// </summary>
public enum FBAppRequestActionType
    {
		Send,
        AskFor,
        Turn,
        Undefined
    }

      
public enum FBAppRequestState
    {
        Pending,
        Deleted
    }
