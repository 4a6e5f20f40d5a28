using System;
using UnityEngine;
using Evmera.AdUnit;
using Evmera.Extensions;
using Evmera.NotifcationArgs;

namespace Evmera
{
    /// <summary>
    /// Ad unit: a mesh in the game's scene that shows the ads of its ad session.
    /// </summary>
    [RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
    public class Unit : MonoBehaviour, ICheckable
    {
        #region Events
        public event Action<IRenderable> RenderingEvent;

        internal Event<IVisible> VisibilityEvent { get; private set; }

        internal event Action InteractionEvent;
        #endregion

        #region Private variables
        private int renderedFrame;
        private bool isRegistered;
        #endregion

        #region Public properties
        public int Id { get; internal set; }

        public Configuration Configuration { get; set; }

        public MeshRenderer MeshRenderer { get; private set; }

        public MeshFilter MeshFilter { get; private set; }

        public bool IsRendered { get; private set; }

        public bool IsVisible { get; private set; }

        internal Vector2 ScaleSize
        {
            get { return new Vector2(transform.lossyScale.x, transform.lossyScale.y); }
        }
        #endregion

        #region Unity messages
        private void Awake()
        {
            VisibilityEvent = new Event<IVisible>();
            MeshRenderer = GetComponent<MeshRenderer>();
            MeshFilter = GetComponent<MeshFilter>();
        }

        private void Start()
        {
            Evmera.StartEvent += Register;
            Evmera.StopEvent += Forget;

            if (AdSessionsManager.IsActive)
            {
                Register();
            }
        }

        private void Update()
        {
            // not drawn by the main camera in the last frame
            if (IsRendered && renderedFrame < Time.frameCount - 1)
            {
                IsRendered = false;
                RenderingEvent.SafeInvoke(this);
            }

            if (Input.GetMouseButtonDown(0) && IsInteractable())
            {
                InteractionEvent.SafeInvoke();
            }
        }

        private void OnWillRenderObject()
        {
            if (Camera.current != Camera.main)
                return;

            renderedFrame = Time.frameCount;
            if (!IsRendered)
            {
                IsRendered = true;
                RenderingEvent.SafeInvoke(this);
            }
        }

        private void OnBecameVisible()
        {
            IsVisible = true;
            VisibilityEvent.SafeInvoke(this);
        }

        private void OnBecameInvisible()
        {
            IsVisible = false;
            VisibilityEvent.SafeInvoke(this);
        }

        private void OnDestroy()
        {
            Evmera.StartEvent -= Register;
            Evmera.StopEvent -= Forget;

            if (isRegistered)
            {
                AdSessionsManager.Remove(this);
            }
        }
        #endregion

        #region Private methods
        private void Register()
        {
            AdSessionsManager.Add(this, Configuration.Behavior.ImmediateActivation);
            isRegistered = true;
        }

        private void Forget()
        {
            isRegistered = false;
        }

        private bool IsInteractable()
        {
            if (!Configuration.Behavior.AllowInteraction || !IsRendered)
                return false;

            var camera = Camera.main.transform;
            var angle = Vector3.Angle(transform.position - camera.position, camera.forward);
            return angle <= Session.Settings.maxAngleForClick;
        }
        #endregion
    }
}
