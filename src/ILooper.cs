/// <summary>
/// Lifecycle: Init once, then Next and SetLoopParam each step while CheckLoopCondition allows,
/// DeInit at the end.
/// </summary>
public interface ILooper
{
    // check loop condition
    // return "true" if condition not reach (should aborting loop) || else(reach meaning next loop will continue if other param agree) 
    bool CheckLoopCondition();

    // initialize looper
    void Init(Loop loopTutorial);

    // deinitialize after looping ends
    void DeInit();

    // next... do stuff whilst looping -- simply update looping progress here
    void Next();

    // this section will be called everytime loop stepping forward (calling after Next())
    // ie. event action ++;
    void SetLoopParam();
}
