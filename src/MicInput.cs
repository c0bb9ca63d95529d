/*
 * Measures microphone loudness. It records from the first device into a looping 999-second 44100
 * Hz clip, and each frame stores the peak power of the latest 128 samples in the static
 * MicLoudness. Recording starts on enable or regained focus and stops on disable, destroy or lost
 * focus.
 */
using UnityEngine;

public class MicInput : MonoBehaviour
{
    public static float MicLoudness;

    private string _device;

    //mic initialization
    bool _isInitialized;

    AudioClip _clipRecord = new AudioClip();
    int _sampleWindow = 128;

    void InitMic()
    {
        if (_device == null) _device = Microphone.devices[0];
        _clipRecord = Microphone.Start(_device, true, 999, 44100);
    }

    void StopMicrophone()
    {
        Microphone.End(_device);
    }

    float LevelMax()
    {
        var levelMax = 0f;
        var waveData = new float[_sampleWindow];
        // Reads the 128 samples that end one sample before the write position. At position 1000
        // the read starts at 871; below 129 recorded samples it returns 0.
        int micPosition = Microphone.GetPosition(null) - (_sampleWindow + 1);
        if (micPosition < 0) return 0;
        _clipRecord.GetData(waveData, micPosition);
        // Getting a peak on the last 128 samples
        for (int i = 0; i < _sampleWindow; i++)
        {
            // Squaring gives power, so a sample of -0.5 counts as 0.25.
            float wavePeak = waveData[i] * waveData[i];
            if (levelMax < wavePeak)
            {
                levelMax = wavePeak;
            }
        }
        return levelMax;
    }

    void Update()
    {
        MicLoudness = LevelMax();
    }

    void OnEnable()
    {
        InitMic();
        _isInitialized = true;
    }

    void OnDisable()
    {
        StopMicrophone();
    }

    void OnDestroy()
    {
        StopMicrophone();
    }

    void OnApplicationFocus(bool focus)
    {
        // The flag keeps a focus event that arrives after OnEnable from starting the microphone a
        // second time.
        if (focus && !_isInitialized)
        {
            InitMic();
            _isInitialized = true;
        }
        if (!focus)
        {
            StopMicrophone();
            _isInitialized = false;
        }
    }  
}
