/*
 * Closes the credit window by playing a click sound and then deactivating this GameObject.
 */
using UnityEngine;

public class CreditManager : MonoBehaviour {
	//ウィンドウを閉じる
	public void CloseWindow(){
		ManagerBase<SoundManager>.Instance.PlaySe("Fire Sound 3",1f,1f);
		
		gameObject.SetActive(false);
	}
}
