/*
 * Removes this component, not its GameObject, 0.2 seconds after Start.
 */
using UnityEngine;

public class DestroyMyself : MonoBehaviour {

    public TitleEfect TE;


    void Start () {
        Object.Destroy(this,0.2f);
    }
	
	void Update () {
	
	}
}
