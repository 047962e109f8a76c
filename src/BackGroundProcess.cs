using UnityEngine;

public class BackGroundProcess : MonoBehaviour {

    [SerializeField] private float beginPos;
    [SerializeField] private float speed;

    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        // Scrolls left each frame; once past -beginPos it jumps forward by 2*beginPos so two
        // copies can tile endlessly.
        transform.Translate(-speed * Time.deltaTime, 0f, 0f);
        if (transform.localPosition.x < -beginPos) {
            transform.Translate(beginPos * 2f, 0f, 0f);
        }
    }

}
