/*
 * An empty behaviour whose Start and Update do nothing.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
public class screenEvents : MonoBehaviour
{


    public void Start()
    {
    }

    public void Update()
    {
    }

}
