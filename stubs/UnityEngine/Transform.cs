// Stand-in for the Unity engine's Transform: the engine can't run here.
// It turns about the vertical axis only: there is no tilt or roll, and no scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;
        private float _localYaw;

        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Transform root => _parent == null ? this : _parent.root;

        /// <summary>
        /// Degrees about the vertical axis in the world, clockwise seen from above.
        /// </summary>
        private float Yaw => _localYaw + (_parent == null ? 0f : _parent.Yaw);

        /// <summary>
        /// Setting it turns the transform to face that way on the ground.
        /// </summary>
        public Vector3 forward
        {
            get => Turn(new Vector3(0f, 0f, 1f), Yaw);
            set => _localYaw += MathF.Atan2(value.x, value.z) * 180f / MathF.PI - Yaw;
        }

        public Vector3 right => Turn(new Vector3(1f, 0f, 0f), Yaw);

        public Vector3 up => new Vector3(0f, 1f, 0f);

        /// <summary>
        /// Keeps the world position and facing, as the engine does.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            float worldYaw = Yaw;
            _parent?.Children.Remove(this);
            _parent = parent;
            parent.Children.Add(this);
            position = worldPosition;
            _localYaw = worldYaw - parent.Yaw;
        }

        /// <summary>
        /// Turns by yAngle degrees about the vertical axis; xAngle and zAngle are not modelled.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => _localYaw += yAngle;

        public Vector3 TransformPoint(Vector3 point) => position + Turn(point, Yaw);

        public Vector3 InverseTransformPoint(Vector3 point) => Turn(point - position, -Yaw);

        public Vector3 InverseTransformVector(Vector3 vector) => Turn(vector, -Yaw);

        private static Vector3 Turn(Vector3 vector, float degrees)
        {
            float cos = MathF.Cos(degrees * MathF.PI / 180f);
            float sin = MathF.Sin(degrees * MathF.PI / 180f);
            return new Vector3(vector.x * cos + vector.z * sin, vector.y, vector.z * cos - vector.x * sin);
        }
    }
}
