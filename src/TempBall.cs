using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a Rigidbody2D and a colour image for other code; it has no behaviour of its own.
/// </summary>
public class TempBall : MonoBehaviour {

    public Rigidbody2D rb2D;
    public Image colorImage;

    // Use this for initialization
    void Awake () {
        
	}
	
    void Start()
    {
    }
	// Update is called once per frame
	void Update () {
		
	}
}
