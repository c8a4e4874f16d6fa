using UnityEngine;

public class Tuto : MonoBehaviour
{
    public static Tuto Instance;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        // Starts hidden; while inactive, only DisplayTuto called through Instance shows it again.
        HideTuto();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void DisplayTuto()
    {
        gameObject.SetActive(true);
    }

    public void HideTuto()
    {
        gameObject.SetActive(false);
    }
}
