//--------------------------------------
// Alert Dialog Callback
//--------------------------------------

public enum AndroidDialogResult {
    /// <summary>
    /// Explicit values let an integer result be cast straight to a member.
    /// </summary>
    YES         = 0,
    NO          = 1,
    RATED       = 2,
    REMIND      = 3,
    DECLINED    = 4,
    CLOSED      = 5
}
