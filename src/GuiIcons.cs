using UnityEngine;

namespace TCar { 
/// <summary>
/// Icons handled by the controller; hand and ghand are swapped while picking.
/// </summary>
[System.Serializable]
public class GuiIcons {

	public GuiIcon1    	center = new GuiIcon1 ();
	public GuiIcon2    	dial = new GuiIcon2 ();
	
	public GuiIcon1    	hand = new GuiIcon1 ();
	public GuiIcon1    	ghand = new GuiIcon1 ();

	public GuiIcon1    	gclear = new GuiIcon1 ();
	public GuiIcon1    	gkeep = new GuiIcon1 ();
}

/// <summary>
/// Edge objects for the left, right, up and down screen borders.
/// </summary>
[System.Serializable]
public class GuiBorders {
	public GameObject   left;
	public GameObject   right;    
	public GameObject   up;
	public GameObject   down;    
}

[System.Serializable]
public class GuiIcon1 {
	public GameObject     go;			// Icon object, that includes...
	public SpriteRenderer sym;			// ...(only)  standard symbol, and...
	/// <summary>
	/// Written at runtime when a pick starts; the Inspector value is never used.
	/// </summary>
	[HideInInspector] public Vector3 home;	//...(therefore) original symbol location.
}

[System.Serializable]
public class GuiIcon2 {				// Special down-time only attributes
	public GameObject     go;			// Icon object, that includes...
	public GameObject     ring1;		// ...inner basket  (to select left  menu)
	public GameObject     ring2;		// ...inner basket2 (to select right menu)
	public SpriteRenderer sym1;			// ...(brighten) start symbol, and...
	public SpriteRenderer sym2;			// ...(dim down) initial selection symbol.
	public GameObject symG1;
	public GameObject symG2;
	public SpriteRenderer filler;		// ...(hide)     movement basket lining.
	[HideInInspector] public Vector3 home;		//...(therefore) original symbol location.
}

}
