using UnityEngine;

namespace TCar {
/// <summary>
/// The dial dialog: a ChatBook about the aimed Home or Car, shown page by page in a speech bubble.
/// A tap turns the page, the last tap closes it. On the own car's cargo page the player marks
/// units as dumped; CarMaster.checkInventory spawns them after the dialog closes.
/// </summary>
public class GuiDialogs : MonoBehaviour {
	public  GuiBubbleBrowser browser = new GuiBubbleBrowser ();	// Bubble the pages show in.
	public  ChatBook        book    = new ChatBook ();				// Pages of the open dialog.

	private Camera          guiCamera;
	private GuiRaycaster    rayRow  = new GuiRaycaster ();
	private StoreControl    store;				// Own car's cargo, while its dialog is open.
	private bool            dumps;				// Units marked dumped in this dialog.

public void start () {
	guiCamera = GetComponent <GuiController> ().guiCamera;
	book.state = BookState.Free;
	browser.show (false);
}

//------------------------------------------------------------------------

// Write the pages; the first one shows in updateFrame, so the opening tap turns no page.

public void startDialog (ObjectType type, GameObject dial, bool inGoal, bool inCentre) {
	book.clear ();
	store = null;
	dumps = false;
	if (type == ObjectType.Home) addHomePages (inGoal);
	if (type == ObjectType.Car ) addCarPages (inCentre);
	book.state = BookState.Opening;
}

private void addHomePages (bool inGoal) {
	HomesLevel now  = HomeMaster.getLevel (0);	// Homes start at level 0; nothing raises it yet.
	HomesLevel next = HomeMaster.getLevel (1);
	string name = ObjectMaster.getMyAimInfo ().label;

	ChatPage page = book.addPage (ChatPageType.Info);
	page.text.Add (name + ": " + HomeMaster.protect.titleText);
	page.text.AddRange (now.protect.got);
	// At the home (goal ring on), the next level is offered too.
	if (inGoal) { page.text.Add ("Next level:"); page.text.AddRange (next.protect.get); }

	page = book.addPage (ChatPageType.Info);
	page.text.Add (name + ": " + HomeMaster.maintain.titleText);
	page.text.AddRange (now.maintain.got);
	if (inGoal) { page.text.Add ("Next level:"); page.text.AddRange (next.maintain.get); }
}

private void addCarPages (bool inCentre) {
	CarControl cc = CarMaster.getAimCar ();

	ChatPage page = book.addPage (ChatPageType.Info);
	page.text.Add (cc.screenName);
	page.text.AddRange (cc.about);
	// The own car also shows its figures and its cargo.
	if (inCentre) {
		page = book.addPage (ChatPageType.Info);
		page.text.Add ("Load " + cc.getValue ("loadNow") + " of " + cc.getValue ("loadMax"));
		page.text.Add ("Range " + cc.getValue ("rangeNow") + " of " + cc.getValue ("rangeMax"));
		page.text.Add ("Health: gear " + cc.getValue ("healthGear") + "%, body " + cc.getValue ("healthBody") + "%");

		store = cc.store;
		writeCargo (book.addPage (ChatPageType.Cargo));
	}
}

// Row 0 is the heading, row 1+i shows store item i.

private void writeCargo (ChatPage page) {
	page.text.Clear ();
	page.text.Add (store.ibrowse.count > 0 ? "Cargo: tap a unit to unload" : "Cargo: empty");
	for (int ii = 0; ii < store.ibrowse.count; ii++)
		page.text.Add (store.items [ii].icon.type + " x" + store.items [ii].count + ", unload " + store.items [ii].dumped);
}

//------------------------------------------------------------------------

public void updateInputs () {
	if (book.state != BookState.Open) return;

	bool    tap  = false;
	Vector3 spos = Input.mousePosition;
	if (!GameSetup.Controls.touchSupport) tap = Input.GetMouseButtonDown (0);
	else if (Input.touchCount > 0) {
		Touch t = Input.touches [0];
		tap  = t.phase == TouchPhase.Began;
		spos = (Vector3) t.position;
	}
	if (!tap) return;

	ChatPage page = book.getCurrentPage ();
	rayRow.cast (guiCamera.ScreenPointToRay (spos), 2.0f, LayerMasks.onlyGui);
	int row = rayRow.hit ? browser.rowOf (rayRow.c) - 1 : -1;

	// On the cargo page a tap on a unit's row marks one more unit dumped; any other tap turns.
	if (page.type == ChatPageType.Cargo && row >= 0 && row < store.ibrowse.count) {
		if (store.items [row].dumped < store.items [row].count) {
			store.items [row].dumped++;
			dumps = true;
			Sounds.play (Sound.SwMenuPick1, 1f);
		}
		writeCargo (page);
		browser.updateButtons (page);
		return;
	}
	if (book.pid + 1 < book.pages.Count) book.gotoPage (book.pages [book.pid + 1], browser);
	else close ();
}

public void updateFrame () {
	if (book.state == BookState.Opening) {
		browser.show (true);
		book.gotoPage ("start", browser);
		book.state = BookState.Open;
	}
}

// Closing frees the book; dumped units make a store change, which spawns them.

private void close () {
	browser.show (false);
	book.state = BookState.Free;
	if (dumps) store.update ();
}

}}
