using UnityEngine;
using DG.Tweening;

public class CoinMove : MonoBehaviour
{
    public Transform EndPosition;
    // Start is called before the first frame update
    void Start()
    {
        // A random 0.5–1.5 s duration staggers the coins; the target position is read only once,
        // here.
        transform.DOMove(EndPosition.position, Random.Range(0.5f,1.5f)).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {
    }
}
