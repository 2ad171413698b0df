using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    private AudioSource _audioSource;

    // Start is called before the first frame update
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();

        GetComponent<Button>().onClick.AddListener(() =>
        {
            PlaySound();
        });
    }

    private void PlaySound()
    {
        _audioSource.Play();
    }
}
