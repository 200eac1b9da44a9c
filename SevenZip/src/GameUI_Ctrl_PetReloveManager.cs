/*
 * Shows one pet at its current and at its next star; petId and next are set before each Init.
 */
using UnityEngine;

public class GameUI_Ctrl_PetReloveManager : MonoBehaviour {

	public string petId;
	public GameUI_Ctrl_PetRelove fromPet;
	public GameUI_Ctrl_PetRelove toPet;

	public void Init(){
		fromPet.petId = petId;
		toPet.petId = petId;
		toPet.next = true;

		fromPet.Init();
		toPet.Init();
	}
}
