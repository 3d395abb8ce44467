/*
 * Demonstrates nested coroutines: each level yields the coroutine it starts. The log order is
 * test1 begin; then, after 0.2 s, test2 begin and test3 begin; then, after 0.5 s, test3 end, test2
 * end and test1 end.
 */
using System.Collections;
using UnityEngine;

public class TestCoroutine : MonoBehaviour
{
    void Start()
    {
        Debug.Log("start test1 !");
        StartCoroutine(test1());
    }

    /// <summary>
    /// 多个嵌套协同的测试！
    /// 开一个协同，在协同中的第一帧，调用另外一个协同test2！发现在test2结束之后，本协同才继续执行！也就是是同步执行！
    /// 同理，test2 也嵌套 test3 也是执行到这里的时候，先执行 test3，然后执行 test2 的余部！
    /// 
    /// Unity 已知的不足，一个协同里可以有很多成员函数的调用，但是调用，只能调用一个协同，而且，这个协同的声明，也仅限于IEnumerator。
    /// 
    /// 必须注意，如果再在 IEnumerator 类型的函数里调用成员函数，只能是协程。
    /// </summary>
    /// <returns></returns>
    IEnumerator test1()
    {
        Debug.Log("test1 begin!");

        // Delays the nested chain, so test2 begins 0.2 s after test1.
        yield return new WaitForSeconds(0.2f);
        yield return StartCoroutine(test2());//这一句后面的所有行都会在test2执行完后再执行
        Debug.Log("test1 end!");
    }

    IEnumerator test2()
    {
        Debug.Log("test2 begin!");
        yield return StartCoroutine(test3());
        Debug.Log("test2 end!");
    }

    IEnumerator test3()
    {
        Debug.Log("test3 begin!");
        yield return new WaitForSeconds(0.5f);
        Debug.Log("test3 end!");
    }
}
