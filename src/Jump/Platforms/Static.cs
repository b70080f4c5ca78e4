/*
 * Plain platform that adds nothing to the shared Platform behaviour.
 */
using UnityEngine;

namespace Jump.Platforms
{
    public class Static : Platform
    {
    }
}
