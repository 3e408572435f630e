/*
 * When disabled, marks death, moves the game-over text to z 0 and re-enables itself, so Update
 * keeps holding the text at z 0.
 */
using UnityEngine;

public class Death : MonoBehaviour
{
    public GameObject gameOverText;
    private bool isDead = false;

    void OnDisable()
    {
        Debug.Log("disabled");
        isDead = true;
        if (gameOverText)
        {
            gameOverText.transform.position = new Vector3(gameOverText.transform.position.x,
                gameOverText.transform.position.y, 0);
        }
        Update();
        // Turning itself back on keeps Update running after the disable.
        enabled = true;
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (isDead && gameOverText)
        {
            Vector3 pos = gameOverText.transform.position;
            float z = Mathf.Lerp(pos.z, 0, Time.deltaTime);
            gameOverText.transform.position = new Vector3(gameOverText.transform.position.x, gameOverText.transform.position.y, z);
            Debug.Log("test"+Time.deltaTime);
        }
    }
}
