using UnityEngine;

namespace TCar {
// ---------------------------------------
// Chat Master
//

public class ChatMaster {
	public static int mood;		// 0 = eyes front, emotions disabled.

	public static void init(int mood) {
		ChatMaster.mood = mood;
	}
}

// ---------------------------------------
}
