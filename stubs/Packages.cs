// Stand-in for the Unity engine's packages (not their code): UI controls, TextMeshPro text and
// dropdown, Input System callback contexts and Cinemachine's virtual camera with its noise.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current;
        public float minValue;
        public float maxValue = 1;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
    }

    public class TMP_Dropdown : Component
    {
        int current;
        public List<string> options = new();

        public int value
        {
            get => current;
            set => current = System.Math.Clamp(value, 0, System.Math.Max(0, options.Count - 1));
        }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        public void RefreshShownValue() { }
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Started, Performed, Canceled }

    public class InputAction
    {
        /// <summary>Made by the host for each phase of an action.</summary>
        public struct CallbackContext
        {
            readonly object value;
            public InputActionPhase phase { get; }

            public CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                this.value = value;
            }

            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;
        }
    }
}

namespace Cinemachine
{
    public class CinemachineBasicMultiChannelPerlin : Component
    {
        public float m_AmplitudeGain;
    }

    /// <summary>Moves the main camera onto its Follow target each frame; its pipeline components
    /// are the ones on its own object.</summary>
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;

        public T GetCinemachineComponent<T>() => GetComponent<T>();

        void Update()
        {
            var camera = Camera.main;
            if (Follow != null && camera != null)
                camera.transform.position = new Vector3(Follow.position.x, Follow.position.y, camera.transform.position.z);
        }
    }
}
