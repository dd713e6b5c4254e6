/*
 * Builds the protobuf file descriptor for the RACE messages once per process. It decodes an
 * embedded Base64 blob and links the result to the COMMON descriptor that it depends on. The
 * static constructor runs before the first read of Descriptor, so the property always returns a
 * built descriptor. A registration table pairs the RACE_STATE enum and 18 message classes with
 * their parsers and C# property names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace RACE {

/// <summary>
/// Static holder whose only public member is the file descriptor. Message classes in the RACE
/// namespace can look up their own descriptors by index from it.
/// </summary>
public static class RaceReflection {

  #region Descriptor
  /// <summary>
  /// Reading this property triggers the static constructor if it has not run yet, so callers never
  /// see an unbuilt value.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  /// <summary>
  /// Assigned once, inside the static constructor, and not changed afterwards.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// The runtime runs this exactly once, before first use. If decoding or descriptor building
  /// throws, the type becomes unusable and later accesses fail with a type-initialization error.
  /// </summary>
  static RaceReflection() {
    // The string pieces are joined before decoding, so their split points carry no meaning. Only
    // the decoded bytes matter.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "CgpyYWNlLnByb3RvEgRSQUNFGgxjb21tb24ucHJvdG8iMAoIUmFjZUluaXQS",
          "EgoKc3RhcnRfdGltZRgBIAEoBBIQCghxdWVzdGlvbhgCIAMoBSIuCgpDaGFu",
          "Z2VSb2FkEgwKBHJvYWQYASABKAUSEgoKc3RhcnRfdGltZRgCIAEoBCJBChBO",
          "b3RpZnlDaGFuZ2VSb2FkEgwKBHJvYWQYASABKAUSEgoKc3RhcnRfdGltZRgC",
          "IAEoBBILCgNwaWQYAyABKAUiQAoJUmFjZVNwZWVkEg0KBXN0YXRlGAEgASgF",
          "EhIKCnN0YXJ0X3RpbWUYAiABKAQSEAoIZW5kX3RpbWUYAyABKAQicgoOUmFj",
          "ZVNldHRsZURhdGESCwoDcGlkGAEgASgFEg0KBXRpbWVyGAIgASgFEh4KBGl0",
          "ZW0YAyADKAsyEC5DT01NT04uSXRlbVBhaXISEQoJcmlnaHRfbnVtGAQgASgF",
          "EhEKCXdyb25nX251bRgFIAEoBSIwCgpSYWNlU2V0dGxlEiIKBGRhdGEYASAD",
          "KAsyFC5SQUNFLlJhY2VTZXR0bGVEYXRhIiMKCFBhdGhJdGVtEgoKAmlkGAEg",
          "ASgFEgsKA2FucxgCIAMoBSIoCghSYWNlUGF0aBIcCgRwYXRoGAEgAygLMg4u",
          "UkFDRS5QYXRoSXRlbSKEAQoKUmFjZVBsYXllchIKCgJpZBgBIAEoBRIfCgZw",
          "bGF5ZXIYAiABKAsyDy5DT01NT04uU3VyZmFjZRILCgNwb3MYAyABKAISEQoJ",
          "bGFzdF90aW1lGAQgASgEEgwKBHBhdGgYBSABKAUSDAoEdHVybhgGIAEoBRIN",
          "CgVzcGVlZBgHIAEoBSK2AQoIUmFjZUluZm8SEQoJc3RlcF90aW1lGAEgASgE",
          "EiAKBnBsYXllchgCIAMoCzIQLlJBQ0UuUmFjZVBsYXllchIMCgRzdGVwGAMg",
          "ASgFEhwKBHBhdGgYBCADKAsyDi5SQUNFLlJhY2VQYXRoEhAKCGN1cl90aW1l",
          "GAUgASgEEhEKCXBhdGhfbmFtZRgGIAEoCRISCgpzdGFydF90aW1lGAcgASgE",
          "EhAKCGlzX2d1aWRlGAggASgIIhcKCFJhY2VSYW5rEgsKA3BpZBgBIAMoBSIr",
          "Cg5SZXFSYWNlQ29sbGlkZRIMCgR0eXBlGAEgASgFEgsKA3BvcxgCIAEoAiJi",
          "ChFOb3RpZnlSYWNlQ29sbGlkZRIMCgR0eXBlGAEgASgFEgsKA3BvcxgCIAEo",
          "AhILCgNwaWQYAyABKAUSDQoFcmlnaHQYBCABKAgSFgoOcXVlc3Rpb25faW5k",
          "ZXgYBSABKAUiMwoJUmFjZVN0YXJ0EhIKCnN0YXJ0X3RpbWUYASABKAQSEgoK",
          "c3BlZWRfdGltZRgCIAMoBCIdCgdTdGFydENkEhIKCnN0YXJ0X3RpbWUYASAB",
          "KAQiOgoLUmVtb3ZlU3RhdGUSCwoDcGlkGAEgASgFEgsKA3BvcxgCIAEoAhIR",
          "CglsYXN0X3RpbWUYAyABKAQiGQoIQ2hvc2VHYXASDQoFcmFuZ2UYASABKAUi",
          "GwoLUmFjZUNvbnRyb2wSDAoEc3RvcBgBIAEoCCqQAQoKUkFDRV9TVEFURRIT",
          "Cg9SQUNFX1NUQVRFX0lETEUQABIVChFSQUNFX1NUQVRFX1JVTl9DRBABEhQK",
          "EFJBQ0VfU1RBVEVfQ0hPU0UQAhISCg5SQUNFX1NUQVRFX1JVThADEhUKEVJB",
          "Q0VfU1RBVEVfU0VUVExFEAQSFQoRUkFDRV9TVEFURV9GSU5JU0gQBWIGcHJv",
          "dG8z"));
    // Accessing CommonReflection.Descriptor here forces the COMMON descriptor to be built first,
    // because this file imports it. The table holds one enum and 18 message entries. Each entry
    // lists its properties in field order and must follow the order of the messages in the decoded
    // descriptor. The three trailing nulls on each entry mean it declares no oneofs, no nested
    // enums and no nested messages.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData, new pbr::FileDescriptor[] { global::COMMON.CommonReflection.Descriptor, },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::RACE.RACE_STATE), }, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RaceInit), global::RACE.RaceInit.Parser, new[]{ "StartTime", "Question" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.ChangeRoad), global::RACE.ChangeRoad.Parser, new[]{ "Road", "StartTime" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.NotifyChangeRoad), global::RACE.NotifyChangeRoad.Parser, new[]{ "Road", "StartTime", "Pid" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RaceSpeed), global::RACE.RaceSpeed.Parser, new[]{ "State", "StartTime", "EndTime" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RaceSettleData), global::RACE.RaceSettleData.Parser, new[]{ "Pid", "Timer", "Item", "RightNum", "WrongNum" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RaceSettle), global::RACE.RaceSettle.Parser, new[]{ "Data" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.PathItem), global::RACE.PathItem.Parser, new[]{ "Id", "Ans" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RacePath), global::RACE.RacePath.Parser, new[]{ "Path" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RacePlayer), global::RACE.RacePlayer.Parser, new[]{ "Id", "Player", "Pos", "LastTime", "Path", "Turn", "Speed" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RaceInfo), global::RACE.RaceInfo.Parser, new[]{ "StepTime", "Player", "Step", "Path", "CurTime", "PathName", "StartTime", "IsGuide" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RaceRank), global::RACE.RaceRank.Parser, new[]{ "Pid" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.ReqRaceCollide), global::RACE.ReqRaceCollide.Parser, new[]{ "Type", "Pos" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.NotifyRaceCollide), global::RACE.NotifyRaceCollide.Parser, new[]{ "Type", "Pos", "Pid", "Right", "QuestionIndex" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RaceStart), global::RACE.RaceStart.Parser, new[]{ "StartTime", "SpeedTime" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.StartCd), global::RACE.StartCd.Parser, new[]{ "StartTime" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RemoveState), global::RACE.RemoveState.Parser, new[]{ "Pid", "Pos", "LastTime" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.ChoseGap), global::RACE.ChoseGap.Parser, new[]{ "Range" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::RACE.RaceControl), global::RACE.RaceControl.Parser, new[]{ "Stop" }, null, null, null)
        }));
  }
  #endregion Descriptor
}

}

#endregion Designer generated code
