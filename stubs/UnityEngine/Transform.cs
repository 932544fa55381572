// Stand-in for UnityEngine's Transform and RectTransform: a hierarchy in which children keep their
// local pose and so move and turn with their parent (scale is kept but not applied to children).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        internal Transform Root { get { return parentTransform is null ? this : parentTransform.Root; } }

        public int childCount { get { return children.Count; } }

        /// <summary>Keeps the world pose, as Unity's default does.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }

        public Transform GetChild(int index) { return children[index]; }

        public void SetAsFirstSibling()
        {
            // A parentless object is left where it is here, whereas Unity moves a root object to
            // the top of the scene's hierarchy.
            if (parentTransform is null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        /// <summary>Turns by the given degrees about the object's own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        /// <summary>
        /// The object's own scale is ignored here; Unity's InverseTransformPoint divides by it.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Read and written as localPosition here; in Unity anchoredPosition is the pivot's
            // offset from the anchor point and differs from localPosition unless the anchors and
            // pivot line up.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
