using UnityEngine;

namespace TCar {
/// <summary>
/// Pointer on the aimer tablet; hidden while the tablet is slid away.
/// </summary>
[System.Serializable]
public class GuiPointer {
	public  GameObject      go;

public void hide (bool off) {
	go.SetActive (!off);
}

}}
