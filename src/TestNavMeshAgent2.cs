using UnityEngine;

public class TestNavMeshAgent2: MonoBehaviour {
	private NavMeshAgent agent;
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only a left click whose ray first hits a "Ground" collider moves the agent; other
			// hits are ignored.
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.tag == "Ground"){
					agent.SetDestination(hit.point);
					Debug.Log(hit.point);
				}
			}
		}
	}
}
