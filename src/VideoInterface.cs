/*
 * Contract for playing a named video, optionally with a delay and a completion callback.
 */
using System;

//视频播放接口
public interface VideoInterface
{
    void PlayVideo(string vStrVideoName);
    void PlayVideo(string vStrVideoName, Action vPlayFinishCallBack, float vDelayTime);
    void PlayVideo(string vStrVideoName, Action<object> vPlayFinishCallBack, object vCallBackParmar, float vDelayTime);
}
