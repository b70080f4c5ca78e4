/*
 * Body hit zone: forwards each collider tagged Sphere, with its Sphere component, to the parent
 * StoryMonster's BodyHit.
 */
using UnityEngine;

namespace StoryGame.Game_Board.MonsterParts
{
    public class Body : MonoBehaviour
    {
        StoryMonster monster;

        void Awake()
        {
            monster = GetComponentInParent<StoryMonster>();
        }

        void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.tag == "Sphere")
            {
                monster.BodyHit(collider.gameObject.GetComponent<Sphere>());
            }
        }
    }
}
