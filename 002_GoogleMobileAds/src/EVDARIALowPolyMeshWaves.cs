/*
 * Makes a mesh bob by moving its vertices along waveDirection. Start groups vertex indices by the
 * text of their position, so vertices that share a position move together. Each group stores its
 * rest position, its index list and a random phase in [0, 6]. Update advances every group's phase,
 * turns it into an offset and writes all vertices back to the mesh. LateUpdate then, when the
 * flags allow, recomputes normals, bounds and the collider from the moved mesh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // include Collections.Generic for doing lists

public class EVDARIALowPolyMeshWaves : MonoBehaviour
{
    public Vector3 waveDirection = new Vector3(0, 1, 0);
    public float waveHeight = 0.2f;
    public float waveSpeed = 0.5f;

    public bool calculateNormals = true;
    public bool calculateBounds = true;
    public bool calculateCollision;

    Mesh mesh;
    Vector3[] vertices;

    /// <summary>
    /// Maps the ToString text of a position to an ArrayList of [rest Vector3, ArrayList of vertex
    /// indices, float phase]. Start and Update both read these three entries by index, so their
    /// order must not change.
    /// </summary>
    Hashtable vertex_database = new Hashtable();
    /// <summary>
    /// Holds each key once, in first-seen order. Update walks this list instead of the Hashtable,
    /// so it can replace table entries inside the loop.
    /// </summary>
    ArrayList key_list = new ArrayList();

    void Start()
    {
        mesh = gameObject.GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        for (int index = 0; index < vertices.Length; index++)
        {
            ArrayList verticesToChange = new ArrayList();
            ArrayList finalInformationToSave = new ArrayList();
            // Vector3.ToString rounds its components, so positions that differ only below that
            // rounding share a key and move as one group.
            string stringToInsert = vertices[index].ToString();

            //Check if string exists
            if (vertex_database.ContainsKey(stringToInsert))
            {
                ArrayList previousInfo = (ArrayList)vertex_database[stringToInsert];

                Vector3 restPosition = (Vector3)previousInfo[0];
                verticesToChange = (ArrayList)previousInfo[1];
                // An existing group keeps its first rest position and phase; only the new index is
                // appended.
                float equationValue = (float)previousInfo[2];

                verticesToChange.Add(index);
                finalInformationToSave.Add(restPosition);
                finalInformationToSave.Add(verticesToChange);
                finalInformationToSave.Add(equationValue);

                vertex_database[stringToInsert] = finalInformationToSave;
            }
            else
            {
                verticesToChange.Add(index);
                finalInformationToSave.Add(vertices[index]);
                finalInformationToSave.Add(verticesToChange);
                // A random starting phase in [0, 6] makes groups begin at different points of the
                // cycle instead of rising together.
                finalInformationToSave.Add(Random.Range(0f, 6f));

                vertex_database[stringToInsert] = finalInformationToSave;
                key_list.Add(stringToInsert);
            }
        }
    }

    void Update()
    {

        //loop through all items in vertex array
        //and move them
        for (int move_index = 0; move_index < key_list.Count; move_index++)
        {
            string keyString = (string)key_list[move_index];
            ArrayList savedInfo = (ArrayList)vertex_database[keyString];

            Vector3 restPosition = (Vector3)savedInfo[0];
            ArrayList verticesToChange = (ArrayList)savedInfo[1];
            float equationValue = (float)savedInfo[2];
            float distanceToMove = 0;

            // The phase advances by 6 * waveSpeed per second, so one 0 to 6 cycle takes 1 /
            // waveSpeed seconds. With the default 0.5 that is 2 seconds.
            equationValue += waveSpeed * Time.deltaTime * 6;

            // The cycle is two parabolas. For p in [0, 3], -(p^2 - 3p) rises from 0 to 2.25 at p =
            // 1.5 and falls back to 0. Above 3, the shifted parabola dips to -2.25 at p = 4.5.
            if (equationValue <= 3)
            {
                distanceToMove = -(Mathf.Pow(equationValue, 2) - (3 * equationValue));
            }
            else if (equationValue > 3)
            {
                distanceToMove = Mathf.Pow(equationValue - 3, 2) - (3 * (equationValue - 3));
            }

            // Multiplying by waveHeight / 4.5 maps the peak of 2.25 to waveHeight / 2. With 0.2,
            // vertices swing between +0.1 and -0.1, a total of waveHeight.
            distanceToMove *= waveHeight / 4.5f;

            for (int index = 0; index < verticesToChange.Count; index++)
            {
                // A negative distance makes MoveTowards move away from the target, which gives the
                // trough. A positive distance stops at restPosition + waveDirection.
                vertices[(int)verticesToChange[index]] = Vector3.MoveTowards(restPosition, restPosition + waveDirection, distanceToMove);
            }

            // The wrap happens after the move, so a phase that overshot 6 is used once and the
            // overshoot is dropped.
            if (equationValue >= 6)
            {
                equationValue = 0;
            }

            // A fresh list is stored, but it still wraps the same index ArrayList that Start
            // built.
            ArrayList redone = new ArrayList();
            redone.Add(restPosition);
            redone.Add(verticesToChange);
            redone.Add(equationValue);

            vertex_database[keyString] = redone;

        }

        // Assigning the array back is what applies the moved positions to the mesh.
        mesh.vertices = vertices;
    }

    void LateUpdate()
    {
        if (calculateNormals)
        {
            mesh.RecalculateNormals();
        }
        if (calculateBounds)
        {
            mesh.RecalculateBounds();
        }
        if (calculateCollision)
        {
            // Setting sharedMesh to null first makes the collider take the moved vertices;
            // reassigning the same mesh object alone does not refresh it.
            if (transform.GetComponent<MeshCollider>())
            {
                transform.GetComponent<MeshCollider>().sharedMesh = null;
                transform.GetComponent<MeshCollider>().sharedMesh = mesh;
            }
            else
            {
                // The first frame without a collider adds one; later frames take the branch above.
                gameObject.AddComponent<MeshCollider>();
                transform.GetComponent<MeshCollider>().sharedMesh = mesh;
            }
        }
    }
}
