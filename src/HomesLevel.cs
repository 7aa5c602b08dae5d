using System.Collections.Generic;

namespace TCar {
// ---------------------------------------
// The panel lines of one home level, for protection and maintenance
//

public class HomesLevel {
	public HomesLines protect = new HomesLines();
	public HomesLines maintain = new HomesLines();
}

// "get" lines describe the level before it is reached, "got" lines once it is held.
public class HomesLines {
	public List<string> get = new List<string>();
	public List<string> got = new List<string>();
}

// ---------------------------------------
}
