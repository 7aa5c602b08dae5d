using UnityEngine;

namespace TCar {
// ---------------------------------------
// Chat Master
//

public class ChatMaster {
	// 0 = eyes front, emotions disabled; nothing reads the mood yet.
	public static void init(int mood) {
	}
}

// ---------------------------------------
}
