using UnityEngine;

/// <summary>
/// Holds the room's gears and cells, and opens the door once every gear sits in its cell at its
/// angle.
/// </summary>
public class Door051GearsController : MonoBehaviour
{
    public Door051Gear[] gears;
    public Door051Cell[] cells;

    /// <summary>
    /// The cell each gear belongs in, in the order of gears; set in the scene.
    /// </summary>
    public Door051Cell[] correctCells;

    /// <summary>
    /// The local z angle each gear must show, in the order of gears; set in the scene. Angles are
    /// compared modulo 360, so 0 and 360 are the same.
    /// </summary>
    public float[] correctAngles;

    public RoomController controller;

    private GameManager gameManager;
    private bool isActive;

    void Start()
    {
        gameManager = GameManager.Instance;
    }

    /// <summary>
    /// Shows the gears' stars once, the first frame this room is active.
    /// </summary>
    void Update()
    {
        if (gameManager.GetActiveRoomId().Equals(controller.roomID) && !isActive)
        {
            isActive = true;
            for (int i = 0; i < gears.Length; i++)
            {
                gears[i].star.Show();
            }
        }
    }

    /// <summary>
    /// Runs after a swap: every gear takes its new position and cell as home, then the combination
    /// is checked.
    /// </summary>
    public void CheckGears()
    {
        for (int i = 0; i < gears.Length; i++)
        {
            gears[i].CheckPos();
        }
        CheckCombination();
    }

    public void CheckCombination()
    {
        for (int i = 0; i < gears.Length; i++)
        {
            if (gears[i].cell != correctCells[i] || !IsAngle(gears[i].transform.localEulerAngles.z, correctAngles[i]))
            {
                return;
            }
        }
        OpenThisDoor();
    }

    /// <summary>
    /// True when the two angles are within a degree of each other, whatever whole turns lie
    /// between them (a quarter turn from 270 goes to 360).
    /// </summary>
    bool IsAngle(float angle, float validAngle)
    {
        float delta = ((angle - validAngle) % 360f + 360f) % 360f;
        return delta < 1f || delta > 359f;
    }

    void OpenThisDoor()
    {
        // The gears are locked so the combination can't change once it is right.
        for (int i = 0; i < gears.Length; i++)
        {
            gears[i].GetComponent<Collider>().enabled = false;
        }
        AudioSource.PlayClipAtPoint(gameManager.sndMagic, Camera.main.transform.position);
        controller.OpenDoor();
        // Progress is only raised, never lowered.
        if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 52)
        {
            PlayerPrefs.SetInt("LastOpenedRoomID", 52);
        }
        PlayerPrefs.SetInt("Room052State", 1);
        PlayerPrefs.Save();
        this.enabled = false;
    }
}
