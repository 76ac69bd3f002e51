using UnityEngine;

/// <summary>
/// Moves character along controlPath at a fixed rate, wrapping from the end back to the start, and
/// snaps it to the floor found by a downward raycast.
/// </summary>
public class ToyMove : MonoBehaviour
{

    public enum Direction
    {
        Forward,
        Reverse,
    }

    public Transform[] controlPath;

    public Transform character;

    private float pathPosition;

    private float speed = 0.1f;

    private Direction characterDirection;

    private float rayLength = 5.0f;

    private float lookAheadAmount = 0.01f;

    private Vector3 floorPosition;

    private float ySpeed;

    // Added to ySpeed each second, so a character above the floor falls onto it.
    private float gravity = 0.2f;

    private float jumpForce = 0.12f;

    private uint jumpState = 0;

    private RaycastHit hit;

    #region Inherit Methods

    //Draw a blue path in the scene view
    void OnDrawGizmos()
    {
        iTween.DrawPath(controlPath, Color.blue);
    }

    void Start()
    {
        foreach (Transform trans in character)
        {
            // Layer 2 is Unity's Ignore Raycast layer, so the floor ray skips these objects. Only
            // direct children change; the character's own layer is left as is.
            trans.gameObject.layer = 2;
        }
    }

    void Update()
    {
        AdvancePathPosition();
        FindFloorAndRotation();
        MoveCharacter();
    }
    #endregion

    /// <summary>
    /// pathPosition grows without bound and is used modulo 1; at speed 0.1 one lap takes 10
    /// seconds.
    /// </summary>
    void AdvancePathPosition()
    {
        characterDirection = Direction.Forward;

        //Increment our path position over time
        pathPosition += Time.deltaTime * speed;
    }

    void FindFloorAndRotation()
    {
        //Make sure our position is rationalized
        float realPathPosition = pathPosition % 1;

        //The current point along the path. Although
        //I do represent this as a Vector3, the actual
        //point is on the line for the path, not the
        //location of the path node.
        Vector3 currentPoint = iTween.PointOnPath(controlPath, realPathPosition);

        //Rotate the character in the direction of travel 
        //along the path. iTween has some nice methods for
        //that. I create a vector pointed our where I want
        //the character to point. I then rotate the character
        //to look at that.
        if (realPathPosition - lookAheadAmount >= 0 && realPathPosition + lookAheadAmount <= 1)
        {
            // Heading updates only while the look-ahead point stays within 0..1, so within 0.01 of
            // either end the last heading is kept.
            Vector3 lookAheadPosition;

            if (characterDirection == Direction.Forward)
            {
                lookAheadPosition = iTween.PointOnPath(controlPath, realPathPosition + lookAheadAmount);
            }
            else
            {
                lookAheadPosition = iTween.PointOnPath(controlPath, realPathPosition - lookAheadAmount);
            }
            character.LookAt(lookAheadPosition);
            // Pitch and roll are zeroed so only heading follows the path; LookAt alone would tilt
            // the character on slopes.
            character.eulerAngles = new Vector3(0, character.eulerAngles.y, 0);
        }
        //Right now I'm using a raycast that points
        //directly toward the ground from the point
        //on the path. I could instead use the floor
        //normal though. This causes my character to
        //always steep follow the terrain.
        if (Physics.Raycast(currentPoint, -Vector3.up, out hit, rayLength))
        {
            Debug.DrawRay(currentPoint, -Vector3.up * hit.distance);
            // When the ray misses within 5 units, floorPosition keeps its last hit, or the origin
            // before any hit.
            floorPosition = hit.point;
        }
    }

    void MoveCharacter()
    {
        //Apply gravity like Unity based CharacterController, but
        //I made sure gravity has to be applied a little bit before
        //a grounding position. This is so it doesn't appear like my
        //character is floating.
        ySpeed += gravity * Time.deltaTime;

        //Note that I only translate toward the floor
        //position on the Y axis. I use the raw floorPosition
        //x + z so my character will never stop is walking along
        //the path.
        character.position = new Vector3(floorPosition.x, character.position.y - ySpeed, floorPosition.z);

        //This makes sure my character doesn't fall through
        //the ground when transition from terrain underneath
        //to empty space underneath with a floor normal facing
        //towards that empty space.
        if (character.position.y < floorPosition.y)
        {
            // Falling below the floor clears vertical motion and pins the character onto the hit
            // point.
            ySpeed = 0;
            jumpState = 0;
            character.position = new Vector3(floorPosition.x, floorPosition.y, floorPosition.z);
        }
    }

}
