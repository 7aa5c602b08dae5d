namespace TCar {
// ---------------------------------------
// One page of the home panel (protection or maintenance)
//

public class HomesPage {
	public string titleText = string.Empty;
}

// ---------------------------------------
}
