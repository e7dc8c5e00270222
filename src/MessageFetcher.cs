/*
 * Unity component that only holds a Coroutine handle field.
 */
using UnityEngine;

public class MessageFetcher : MonoBehaviour
{
    Coroutine coroutineFetch;
}
