// Stand-in for NGUI: the label, root and button widgets with the members the game's scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}

public class UIRoot : MonoBehaviour {
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}
