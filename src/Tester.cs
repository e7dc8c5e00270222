using UnityEngine;

// 테스트 클래스
public class Tester
{
    public Tester()
    {
        

    }    
}
