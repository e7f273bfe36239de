using UnityEngine;

/// <summary>
/// Moves this object toward the point the player clicks, on the horizontal plane at its own height.
/// </summary>
public class ClickToMoveControl : MonoBehaviour {
	


	private Transform myTransform;
	private Vector3 destinationPosition;					//캐릭터가 터치했을때 최종 목적지 포지션
	private float destinationDistance;						//터치했을 때 위치와 캐릭터의 위치의 거리



	public float moveSpeed;									//캐릭터의 이동속도

	void Start () {
		myTransform = transform;
		// Starting at its own position makes the distance zero, so the object does not move until
		// the first click.
		destinationPosition = myTransform.position;
	}

	public Camera fieldCamera_;
	
	/// <summary>
	/// The distance is measured before the click is handled, so a new destination only starts
	/// movement on the next frame.
	/// </summary>
	void Update () {

		//destinationDistance를 구함.
		destinationDistance = Vector3.Distance(destinationPosition,myTransform.position);
		
		//캐릭터가 가고자 하는곳에 도달했을 때 움직임을 멈추는 코드
		if(destinationDistance<0.01f){
			// At exactly 0.01 neither branch runs and the speed keeps its previous value. The move
			// below is also skipped at that distance.
			moveSpeed = 0f;
		}
		
		else if(destinationDistance > 0.01f){
			// This per-frame write overrides any moveSpeed set in the inspector, so the object
			// always moves at 0.1 units per second.
			moveSpeed = 0.1f;
		}



		//마우스 입력 처리 코드
		if (Input.GetMouseButtonDown(0) && GUIUtility.hotControl == 0){
			// The plane passes through the object's current position, so the destination keeps its
			// current height.
			Plane playerPlane =new Plane(Vector3.up, myTransform.position);
			
			Ray ray = fieldCamera_.ScreenPointToRay(Input.mousePosition);
			float hitdist = 0.0f; 
			
			// When the ray is parallel to the plane, or the plane is behind the camera, Raycast
			// returns false and the destination stays unchanged.
			if(playerPlane.Raycast(ray, out hitdist)){
				Vector3 targetPoint = ray.GetPoint(hitdist);
				destinationPosition = ray.GetPoint(hitdist);

				// The look direction runs from the object to the clicked point, so the
				// forward axis points toward the click.
				Quaternion targetRotation = Quaternion.LookRotation (targetPoint - transform.position);
				myTransform.rotation = targetRotation;
			}
		}


		// 캐릭터 이동 코드
		if (destinationDistance > 0.01f) {
			// MoveTowards never passes the destination, so the object stops on the point instead
			// of overshooting it.
			myTransform.position = Vector3.MoveTowards(myTransform.position,destinationPosition,moveSpeed * Time.deltaTime);	
		}
	}
}
