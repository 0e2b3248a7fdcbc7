/*
 * Makes an object bob up and down around its starting position, using a sine from lookup tables.
 */
using UnityEngine;

public class Hover : MonoBehaviour
{
    protected float counter;
    protected float x;
    protected float y;
    protected float z;

    void Awake()
    {
        //Very important!
        //Make sure each script that uses lookup tables
        //calls this function somewhere, I'd suggest in
        //Awake()
        Math.SetupLookupTables();
    }

    void Start()
    {
        x = transform.position.x;
        y = transform.position.y;
        z = transform.position.z;
        // Seeding the counter from x puts objects at different x positions out of phase; for
        // example, x 2 starts at 246.
        counter = Mathf.Abs(x * 123.0f);
    }

    void Update()
    {
        // Capping the step at 0.033 s keeps a long frame from making the bob jump.
        float timePassed = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
        counter += timePassed;
        transform.position = new Vector3(x, y + Math.Sin(counter * 2.5f), z);
    }
}
