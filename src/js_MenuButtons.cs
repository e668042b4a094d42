/// <summary>
/// Reads the first touch each frame, casts a ray up to 1000 units from the main camera through it,
/// and acts only on the frame the touch begins. The name of the object hit picks the action: the
/// back and next buttons step cameraIndex through cameras, and the menu button loads scene 1. When
/// the camera changes, the newly indexed one is switched on and the one just left is switched off.
/// </summary>
[System.Serializable]
public class js_MenuButtons : UnityEngine.MonoBehaviour
{
    public float speed = 0.3f;
    public UnityEngine.RaycastHit hit;
    public UnityEngine.GUIText log;
    public UnityEngine.GameObject[] cameras;
    public int cameraIndex;
    public UnityEngine.Color passiveColor;
    private UnityEngine.Color activeColor = UnityEngine.Color.white;
    private UnityEngine.Transform hitObject;
    public js_MenuButtons()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        if (UnityEngine.Input.touchCount > 0)
        {
            UnityEngine.Touch point = UnityEngine.Input.GetTouch(0);
            UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(point.position);
            if (UnityEngine.Physics.Raycast(ray, out this.hit, 1000f))
            {
                if (point.phase == UnityEngine.TouchPhase.Began)
                {
                    this.hitObject = this.hit.transform;
                    if (this.hitObject.name == "GUIButton_back")
                    {
                        // The index moves first, so the camera left behind sits at cameraIndex +
                        // 1. For example, going from 2 back to 1 activates cameras[1] and
                        // deactivates cameras[2].
                        this.cameraIndex--;
                        this.cameras[this.cameraIndex].active = true;
                        this.cameras[this.cameraIndex + 1].active = false;
                    }
                    if (this.hitObject.name == "GUIButton_next")
                    {
                        // Going from 1 to 2 activates cameras[2] and deactivates cameras[1].
                        this.cameraIndex++;
                        this.cameras[this.cameraIndex].active = true;
                        this.cameras[this.cameraIndex - 1].active = false;
                    }
                    if (this.hitObject.name == "GUIButton_menu")
                    {
                        UnityEngine.Application.LoadLevel(1);
                    }
                }
            }
        }
    }
}
