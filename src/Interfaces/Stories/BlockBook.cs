/*
 * A component with no fields or methods; it adds no behaviour.
 */
using UnityEngine;
using Interfaces.Book;

namespace Interfaces.Stories
{
    public class BlockBook : MonoBehaviour
    {
    }
}
