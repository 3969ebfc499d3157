using UnityEngine;

public enum ACTION {
	MOVE,
	ROTATION,
	SCALE
}

public enum INTERACTION {
	CLICK,
	NEXT,
	ENABLE	// starts by itself each time its object is enabled
}

/// <summary>
/// How a repeating action plays: once, repeated, or back and forth.
/// </summary>
public enum LOOPTYPE {
	none,
	loop,
	pingpong
}
