/*
 * Passes trigger hits to the Monster on this object or a parent, but only for objects tagged
 * Sphere, reporting a body hit with that object's Sphere component.
 */
using UnityEngine;

namespace Interfaces.Title.MonsterParts
{
    public class Body : MonoBehaviour
    {
        Monster monster;

        private void Awake()
        {
            monster = GetComponentInParent<Monster>();
        }

        private void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.tag == "Sphere")
            {
                monster.BodyHit(collider.gameObject.GetComponent<Sphere>());
            }
        }
    }
}
