// Stand-in for the runner engine's tool classes that the game's scripts call but the game does not
// hold (not the engine's code): written from their callers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
    /// <summary>Reaches the object's Rigidbody2D; AddForce is an impulse.</summary>
    public class RigidbodyInterface : MonoBehaviour
    {
        Rigidbody2D Body => GetComponent<Rigidbody2D>();
        public Vector3 Velocity { get => Body.velocity; set => Body.velocity = value; }
        public void AddForce(Vector3 force) => Body.AddForce(force, ForceMode2D.Impulse);
    }

    public static class MMAnimator
    {
        public static void UpdateAnimatorBoolIfExists(Animator animator, string parameterName, bool value)
        {
            if (animator != null) animator.SetBool(parameterName, value);
        }

        public static void UpdateAnimatorFloatIfExists(Animator animator, string parameterName, float value)
        {
            if (animator != null) animator.SetFloat(parameterName, value);
        }
    }

    public static class MMMaths
    {
        /// <summary>Maps x from the range A..B onto C..D.</summary>
        public static float Remap(float x, float A, float B, float C, float D) => C + (x - A) / (B - A) * (D - C);
    }

    public class TimedAutoDestroy : MonoBehaviour
    {
        public float TimeBeforeDestruction = 2f;

        void Start() => StartCoroutine(Destruction());

        IEnumerator Destruction()
        {
            yield return new WaitForSeconds(TimeBeforeDestruction);
            Destroy(gameObject);
        }
    }

    [Serializable]
    public class MultipleObjectPoolerObject
    {
        public GameObject GameObjectToPool;
        public bool Enabled = true;
    }

    /// <summary>Hands out copies of its entries in turn, skipping disabled ones and reusing inactive copies.</summary>
    public class MultipleObjectPooler : MonoBehaviour
    {
        public List<MultipleObjectPoolerObject> Pool = new List<MultipleObjectPoolerObject>();
        readonly List<GameObject> copies = new List<GameObject>();
        int next;

        public GameObject GetPooledGameObject()
        {
            for (int tries = 0; tries < Pool.Count; tries++)
            {
                MultipleObjectPoolerObject entry = Pool[next];
                next = (next + 1) % Pool.Count;
                if (!entry.Enabled) continue;
                copies.RemoveAll(c => c == null);
                GameObject copy = copies.Find(c => !c.activeSelf && c.name == entry.GameObjectToPool.name);
                if (copy != null) return copy;
                copy = Instantiate(entry.GameObjectToPool);
                copy.name = entry.GameObjectToPool.name;
                copies.Add(copy);
                return copy;
            }
            return null;
        }
    }
}
