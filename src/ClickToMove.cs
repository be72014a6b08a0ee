/*
 * On a left click, casts a ray from the main camera through the cursor and sends the agent toward
 * the hit object's origin, while also placing this object there directly.
 */
using UnityEngine;
using UnityEngine.AI;

public class ClickToMove : MonoBehaviour {
    public NavMeshAgent agent;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                Debug.Log(hit.point);
                agent.destination = hit.transform.position;
                gameObject.transform.position = hit.transform.position;
            }
    }
}
