/*
 * Completes its objective the first time a stunt on it succeeds.
 */
using UnityEngine;

public class Stuntable : ObjectiveItem {

	bool alreadyDone = false;

	public void checkComplete(){
		if(!alreadyDone){
			Complete();
			alreadyDone = true;
		}
	}

}
