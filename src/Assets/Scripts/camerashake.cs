using UnityEngine;
using Random = UnityEngine.Random;

public class camerashake : MonoBehaviour
{

    private Vector3 caminitialposition;
    public float cameraintensity;


    // Start is called before the first frame update
    void Start()
    {
        caminitialposition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
            // The offset is always taken from the position stored in Start, so the shake never
            // drifts. Its radius is frame time × cameraintensity, e.g. 0.016 × 5 = 0.08 units.
            transform.position = caminitialposition + Random.insideUnitSphere * Time.deltaTime * cameraintensity;

    }
}
