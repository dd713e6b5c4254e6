/*
 * Builds the protobuf reflection descriptor for the ROLE messages and enums once, and exposes it
 * through a static property. The static constructor first turns embedded descriptor bytes back
 * into a byte array. It then passes those bytes to FileDescriptor.FromGeneratedCode, together with
 * the descriptors of the COMMON and Account files they depend on and a table linking each ROLE
 * enum and message class to its parser and property names. Callers only read Descriptor, and their
 * first read starts the whole build. That build includes the static initialization of both
 * dependency reflection classes.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ROLE {

  /// <summary>Holder for reflection information generated from role.proto</summary>
  public static class RoleReflection {
    #region Descriptor
    /// <summary>File descriptor for role.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // C# runs the static constructor before this getter can execute, so the value returned is
      // the fully built descriptor rather than an unset field. If the constructor throws, for
      // example on bad base64 or a mismatched type table, this access and every later use of the
      // class fails with a TypeInitializationException instead of returning a partial result.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned in exactly one place, the static constructor, and never written again here. After
    /// type initialization completes it holds the single shared FileDescriptor that every reader of
    /// Descriptor receives.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor once and serializes concurrent first accesses, so the
    /// descriptor is built a single time without explicit locking. The byte decoding must finish
    /// before FromGeneratedCode is called, because that call parses those bytes. Reading
    /// CommonReflection.Descriptor and AccountReflection.Descriptor inside the call also forces
    /// those classes to initialize first, so their descriptors already exist when this file's
    /// references to their types are resolved.
    /// </summary>
    static RoleReflection() {
      // string.Concat joins the chunks end to end with no separator, so their order and exact
      // content form one continuous base64 payload. Convert.FromBase64String throws a
      // FormatException if the joined text is not valid base64, and that exception surfaces as a
      // type initialization failure for the whole class. The resulting bytes are the serialized
      // file description that the following call parses. Changing any chunk changes the described
      // schema, which must still match the type table below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cgpyb2xlLnByb3RvEgRST0xFGgxjb21tb24ucHJvdG8aDWFjY291bnQucHJv",
            "dG8iVQoLUmVxUm9sZUxpc3QSDwoHY2hhbm5lbBgBIAEoCRIRCglkZXZpY2Vf",
            "aWQYAiABKAkSDwoHYXBwX3ZlchgDIAEoCRIRCgljbGllbnRfaXAYBCABKAki",
            "LgoIUm9sZUxpc3QSIgoJcm9sZV9saXN0GAEgAygLMg8uQ09NTU9OLlN1cmZh",
            "Y2UieQoNUmVxQ3JlYXRlUm9sZRIgCgdzdXJmYWNlGAEgASgLMg8uQ09NTU9O",
            "LlN1cmZhY2USDwoHY2hhbm5lbBgCIAEoCRIRCglkZXZpY2VfaWQYAyABKAkS",
            "DwoHYXBwX3ZlchgEIAEoCRIRCgljbGllbnRfaXAYBSABKAkiOwoNUmVzQ3Jl",
            "YXRlUm9sZRILCgNyZXQYASABKAUSHQoEcm9sZRgCIAEoCzIPLkNPTU1PTi5T",
            "dXJmYWNlImcKDFJlcUxvZ2luUm9sZRIPCgdyb2xlX2lkGAEgASgEEhEKCWNs",
            "aWVudF9pcBgCIAEoCRIPCgdhcHBfdmVyGAMgASgJEhEKCWRldmljZV9pZBgE",
            "IAEoCRIPCgdjaGFubmVsGAUgASgJIksKEVJvbGVLbm93bGVkZ2VJbmZvEg0K",
            "BWxldmVsGAEgASgNEgsKA2V4cBgCIAEoBBIMCgRjb2luGAMgASgEEgwKBGdv",
            "bGQYBCABKAQibgoMUm9sZUJhc2VJbmZvEg8KB3JvbGVfaWQYASABKAQSDQoF",
            "c2NlbmUYBCABKAUSHAoDcG9zGAUgASgLMg8uQ09NTU9OLlZlY3RvcjMSIAoH",
            "c3VyZmFjZRgKIAEoCzIPLkNPTU1PTi5TdXJmYWNlIm4KCFJhY2VJbmZvEgwK",
            "BHN0YXIYASABKAUSFAoMcXVlc3Rpb25fYWxsGAIgASgNEhYKDnF1ZXN0aW9u",
            "X3JpZ2h0GAMgASgNEhAKCHJhY2VfbnVtGAQgASgNEhQKDHJhY2VfbnVtX2Fs",
            "bBgFIAEoDSLSAQoMUmVzTG9naW5Sb2xlEg4KBnJlc3VsdBgBIAEoBRIgCgRy",
            "b2xlGAIgASgLMhIuUk9MRS5Sb2xlQmFzZUluZm8SKgoJa25vd2xlYWdlGAMg",
            "ASgLMhcuUk9MRS5Sb2xlS25vd2xlZGdlSW5mbxIcCgRyYWNlGAQgASgLMg4u",
            "Uk9MRS5SYWNlSW5mbxIRCgljbGllbnRfaXAYBSABKAkSDwoHYXBwX3ZlchgG",
            "IAEoCRIRCglkZXZpY2VfaWQYByABKAkSDwoHY2hhbm5lbBgIIAEoCSIvCgtP",
            "ZmZMaW5lRGF0YRIgCgRiYXNlGAEgASgLMhIuUk9MRS5Sb2xlQmFzZUluZm8i",
            "HAoMUmVzSGVhcnRCZWF0EgwKBHRpY2sYASABKAQiLQoNUmVxUmFuZG9tTmFt",
            "ZRILCgNzZXgYASABKAUSDwoHcGxhdF9pZBgCIAEoBSIdCg1SZXNSYW5kb21O",
            "YW1lEgwKBG5hbWUYASABKAkiGgoHUm9sZVJlcRIPCgdyb2xlX2lkGAEgASgE",
            "Ii0KDkJvdHRsZVByb2dyZXNzEgwKBHR5cGUYASABKAUSDQoFaW5kZXgYAiAB",
            "KAUiiwEKClNhdmVCb3R0bGUSEQoJYm90dGxlX2lkGAEgASgNEg8KB3JvbGVf",
            "aWQYAiABKAQSEgoKYXdhcmRfdHlwZRgDIAEoBRIQCghhd2FyZF9pZBgEIAEo",
            "BRIRCglhd2FyZF9udW0YBSABKAUSCgoCY2QYBiABKAUSFAoMcmVwZWF0ZV9z",
            "dGFyGAcgASgFIhcKCUFsbEJvdHRsZRIKCgJpZBgBIAMoDSJYChFBbGxCb3R0",
            "bGVQcm9ncmVzcxImCghwcm9ncmVzcxgBIAMoCzIULlJPTEUuQm90dGxlUHJv",
            "Z3Jlc3MSDwoHZGF5X251bRgCIAEoBRIKCgJjZBgDIAEoBSI7CghTYXZlQm9v",
            "axIMCgRib29rGAEgAygNEhAKCGRhdGV0aW1lGAIgAygEEg8KB3JvbGVfaWQY",
            "AyABKAQiUAoFVG9waWMSEAoIdG9waWNfaWQYASABKA0SFQoNcHJhY3Rpc2Vf",
            "c3RlcBgCIAEoDRIQCghkYXRldGltZRgDIAEoBBIMCgRzdGFyGAQgASgNIjgK",
            "CVNhdmVUb3BpYxIaCgV0b3BpYxgBIAMoCzILLlJPTEUuVG9waWMSDwoHcm9s",
            "ZV9pZBgCIAEoBCIgCgxSZXNTYXZlVG9waWMSEAoIZGF0ZXRpbWUYASADKAQi",
            "PAoJVG9waWNJdGVtEgoKAmlkGAEgASgNEhUKDXByYWN0aXNlX3N0ZXAYAiAB",
            "KA0SDAoEc3RhchgDIAEoDSIqCghBbGxUb3BpYxIeCgV0b3BpYxgBIAMoCzIP",
            "LlJPTEUuVG9waWNJdGVtIlkKElJlcVJlY29ubmVjdENvbW1vbhIPCgdjb25u",
            "X2lkGAEgASgEEg8KB3Nlc3Npb24YAiABKAkSEgoKYWNjb3VudF9pZBgDIAEo",
            "BBINCgV0b2tlbhgEIAEoCSI0ChBSZXFSZWNvbm5lY3RHYW1lEg8KB2Nvbm5f",
            "aWQYASABKAQSDwoHc2Vzc2lvbhgCIAEoCSJACgxSZXNSZWNvbm5lY3QSCwoD",
            "cmV0GAEgASgFEiMKBGdhbWUYAiABKAsyFS5hY2NvdW50LlNjZW5lQWRkcmVz",
            "cyIaCgpDaGFuZ2VOYW1lEgwKBG5hbWUYASABKAkiLQoQTm90aWZ5Q2hhbmdl",
            "TmFtZRILCgNwaWQYASABKAQSDAoEbmFtZRgCIAEoCSIqCg1SZXNDaGFuZ2VO",
            "YW1lEgsKA3JldBgBIAEoBRIMCgRuYW1lGAIgASgJIh8KC1NldExhbmd1YWdl",
            "EhAKCGxhbmd1YWdlGAEgASgFIi8KDlJlc1NldExhbmd1YWdlEgsKA3JldBgB",
            "IAEoBRIQCghsYW5ndWFnZRgCIAEoBSIYCghSYWNlU3RhchIMCgRzdGFyGAEg",
            "ASgEIjsKC1F1ZXN0aW9uTnVtEhQKDHF1ZXN0aW9uX2FsbBgBIAEoDRIWCg5x",
            "dWVzdGlvbl9yaWdodBgCIAEoDSIxCgdSYWNlTnVtEhAKCHJhY2VfbnVtGAEg",
            "ASgNEhQKDHJhY2VfbnVtX2FsbBgCIAEoDSIaCgpVcGRhdGVDb2luEgwKBGNv",
            "aW4YASABKA0iGAoJVXBkYXRlRXhwEgsKA2V4cBgBIAEoDSIcCgtVcGRhdGVM",
            "ZXZlbBINCgVsZXZlbBgBIAEoDSLTAgoLU3R1ZHlSZXBvcnQSEgoKbGVhcm5f",
            "dGltZRgBIAEoBBIWCg5sZWFybl9jcmVhdHVyZRgCIAEoBBIXCg9yZXZpc2Vf",
            "Y3JlYXR1cmUYAyABKAQSEQoJbGVhcm5fZGF5GAQgASgEEg8KB3JvbGVfaWQY",
            "BSABKAQSEgoKdG9kYXlfc3RhchgGIAEoBBIcChR0b3BpY19wcmFjdGljZV9y",
            "aWdodBgHIAEoBBIcChR0b3BpY19wcmFjdGljZV93cm9uZxgIIAEoBBIVCg10",
            "b2RheV9nYXJiYWdlGAkgASgNEhwKFHRvcGljX3ByYWN0aWNlX3RvZGF5GAog",
            "ASgEEh4KFnRvcGljX3ByYWN0aWNlX2hpc3RvcnkYCyABKAQSGQoRbGVhcm5f",
            "dG9waWNfdG9kYXkYDCABKAQSGwoTbGVhcm5fdG9waWNfaGlzdG9yeRgNIAEo",
            "BCLkAgoNU3R1ZHlSZXBvcnRWMhIYChB0b2RheV9sZWFybl90aW1lGAEgASgN",
            "EhwKFHRvZGF5X2xlYXJuX2NyZWF0dXJlGAIgASgNEhoKEnRvZGF5X2VuY3lj",
            "bG9wZWRpYRgDIAEoDRISCgp0b2RheV9zdGFyGAQgASgNEhwKFHRvZGF5X3Rv",
            "cGljX3ByYWN0aWNlGAUgASgNEhYKDnRvZGF5X3JhY2VfbnVtGAYgASgNEhMK",
            "C3RvZGF5X3dvcmRzGAcgASgNEhUKDXRvZGF5X2VuZ2xpc2gYCCABKA0SFgoO",
            "dG9waWNfcHJhY3RpY2UYCSABKAQSEAoIcmFjZV9udW0YCiABKA0SFAoMZW5j",
            "eWNsb3BlZGlhGAsgASgEEg8KB2VuZ2xpc2gYDCABKAQSDQoFd29yZHMYDSAB",
            "KA0SFgoObGVhcm5fY3JlYXR1cmUYDiABKA0SEQoJbGVhcm5fZGF5GA8gASgE",
            "IhsKC05ld0d1aWREYXRhEgwKBHN0ZXAYASADKAUiQQoMUmVjaGFyZ2VJbmZv",
            "EgoKAmlkGAEgAygFEgwKBHR5cGUYAiABKAUSCgoCY2QYAyABKA0SCwoDbnVt",
            "GAQgASgFIi0KCU1vdW50SW5mbxIPCgdtb3VudGlkGAEgASgFEg8KB3RpbWVv",
            "dXQYAiABKAUiXgoMUm9sZUluaXRJbmZvEh4KBW1vdW50GAEgASgLMg8uUk9M",
            "RS5Nb3VudEluZm8SEgoKYXBwbGVfY29kZRgCIAEoCBIaChJndW9xaW5nX3Jl",
            "d2FyZHRpbWUYAyABKAQiJAoQUmVzVG9waWNNYWluRGF0YRIQCgh0b3BpY19p",
            "ZBgBIAEoBSI8CglUb3BpY1N0YXISDwoHZ2FtZV9pZBgBIAEoDRIMCgRzdGFy",
            "GAIgASgNEhAKCHRvcGljX2lkGAMgASgNIjYKEFJzcFRvcGljTWFpbkRhdGES",
            "IgoJc3Rhcl9kYXRhGAEgAygLMg8uUk9MRS5Ub3BpY1N0YXIiQgoPVG9waWNT",
            "ZXR0bGVtZW50Eg8KB2dhbWVfaWQYASABKA0SEAoIdG9waWNfaWQYAiABKA0S",
            "DAoEc3RhchgDIAEoDSI1ChJSZXNUb3BpY1NldHRsZW1lbnQSHwoFaXRlbXMY",
            "ASADKAsyEC5DT01NT04uSXRlbVBhaXIiHwoOUm9sZUxvZ2luU3RhdGUSDQoF",
            "c3RhdGUYASABKAUiFQoHSW50TGlzdBIKCgJpZBgBIAMoDSp/ChdDUkVBVEVf",
            "Uk9MRV9SRVNVTFRfVFlQRRIgChxDUkVBVEVfUk9MRV9SRVNVTFRfVFlQRV9T",
            "VUNDEAASIAocQ1JFQVRFX1JPTEVfUkVTVUxUX1RZUEVfRlVMTBABEiAKHENS",
            "RUFURV9ST0xFX1JFU1VMVF9UWVBFX05BTUUQAiqxAQoOVE9QSUNfUFJBQ1RJ",
            "U0USDwoLVE9QSUNfVklERU8QABITCg9UT1BJQ19IQU5EQk9PSzEQARITCg9U",
            "T1BJQ19IQU5EQk9PSzIQAhITCg9UT1BJQ19IQU5EQk9PSzMQAxIXChNUT1BJ",
            "Q19QUkFDVElTRV9OQU1FEAQSHQoZVE9QSUNfUFJBQ1RJU0VfQVBQRUFSQU5D",
            "RRAFEhcKE1RPUElDX1BSQUNUSVNFX0ZPT0QQBiokCgpFbkxhbmd1YWdlEgsK",
            "B0VOR0xJU0gQABIJCgVDSElOQRABKksKDVJFQ0hBUkdFX1RZUEUSEQoNUkVD",
            "SEFSR0VfTlVMTBAAEhIKDlJFQ0hBUkdFX01PTlRIEAESEwoPUkVDSEFSR0Vf",
            "Rk9SRVZFEAIqqgEKClRPUElDX1NURVASFAoQVE9QSUNfU1RFUF9WSURFTxAA",
            "EhUKEVRPUElDX1NURVBfQU5TV0VSEAESFwoTVE9QSUNfU1RFUF9DUkVBVFVS",
            "RRACEhQKEFRPUElDX1NURVBfU0NFTkUQAxITCg9UT1BJQ19TVEVQX0NBUkQQ",
            "BBITCg9UT1BJQ19TVEVQX1dPUkQQBRIWChJUT1BJQ19TVEVQX0xJTUlURUQQ",
            "Biq+AQoKVE9QSUNfTUFJThIQCgxUT1BJQ19BTlNXRVIQABIQCgxUT1BJQ19E",
            "QU5aSFUQARIQCgxUT1BJQ19IVU9DSEUQAhIQCgxUT1BJQ19RSVFJT1UQAxIS",
            "Cg5UT1BJQ19MSUFOWElORxAEEhAKDFRPUElDX1BFSURVSRAFEhAKDFRPUElD",
            "X1BJTkdUVRAGEg0KCVRPUElDX0REUxAHEhIKDlRPUElDX0FJUkZPUkNFEAgS",
            "DQoJVE9QSUNfTUFYEAkqRQoQUk9MRV9MT0dJTl9TVEFURRIXChNST0xFX0xP",
            "R0lOX1NUQVRFX05PEAASGAoUUk9MRV9MT0dJTl9TVEFURV9ZRVMQAWIGcHJv",
            "dG8z"));
      // FromGeneratedCode pairs its inputs with the parsed description by position. The dependency
      // array must follow the order of the file's imports, the first array must follow the order
      // of the enum declarations, and each GeneratedClrTypeInfo must follow the order of the
      // message declarations. Within an entry, the property names map one to one onto that
      // message's fields in declaration order. For example, ReqRoleList's four names Channel,
      // DeviceId, AppVer and ClientIp bind to its first through fourth fields. RoleList_ and
      // RaceNum_ carry a trailing underscore because a C# property cannot share its enclosing
      // class's name. The three trailing nulls in each entry declare no oneofs, no nested enums
      // and no nested messages. Each Parser is the static MessageParser that reflection-based code
      // uses to build instances of that message from bytes.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::COMMON.CommonReflection.Descriptor, global::Account.AccountReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::ROLE.CREATE_ROLE_RESULT_TYPE), typeof(global::ROLE.TOPIC_PRACTISE), typeof(global::ROLE.EnLanguage), typeof(global::ROLE.RECHARGE_TYPE), typeof(global::ROLE.TOPIC_STEP), typeof(global::ROLE.TOPIC_MAIN), typeof(global::ROLE.ROLE_LOGIN_STATE), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ReqRoleList), global::ROLE.ReqRoleList.Parser, new[]{ "Channel", "DeviceId", "AppVer", "ClientIp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RoleList), global::ROLE.RoleList.Parser, new[]{ "RoleList_" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ReqCreateRole), global::ROLE.ReqCreateRole.Parser, new[]{ "Surface", "Channel", "DeviceId", "AppVer", "ClientIp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResCreateRole), global::ROLE.ResCreateRole.Parser, new[]{ "Ret", "Role" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ReqLoginRole), global::ROLE.ReqLoginRole.Parser, new[]{ "RoleId", "ClientIp", "AppVer", "DeviceId", "Channel" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RoleKnowledgeInfo), global::ROLE.RoleKnowledgeInfo.Parser, new[]{ "Level", "Exp", "Coin", "Gold" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RoleBaseInfo), global::ROLE.RoleBaseInfo.Parser, new[]{ "RoleId", "Scene", "Pos", "Surface" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RaceInfo), global::ROLE.RaceInfo.Parser, new[]{ "Star", "QuestionAll", "QuestionRight", "RaceNum", "RaceNumAll" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResLoginRole), global::ROLE.ResLoginRole.Parser, new[]{ "Result", "Role", "Knowleage", "Race", "ClientIp", "AppVer", "DeviceId", "Channel" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.OffLineData), global::ROLE.OffLineData.Parser, new[]{ "Base" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResHeartBeat), global::ROLE.ResHeartBeat.Parser, new[]{ "Tick" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ReqRandomName), global::ROLE.ReqRandomName.Parser, new[]{ "Sex", "PlatId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResRandomName), global::ROLE.ResRandomName.Parser, new[]{ "Name" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RoleReq), global::ROLE.RoleReq.Parser, new[]{ "RoleId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.BottleProgress), global::ROLE.BottleProgress.Parser, new[]{ "Type", "Index" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.SaveBottle), global::ROLE.SaveBottle.Parser, new[]{ "BottleId", "RoleId", "AwardType", "AwardId", "AwardNum", "Cd", "RepeateStar" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.AllBottle), global::ROLE.AllBottle.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.AllBottleProgress), global::ROLE.AllBottleProgress.Parser, new[]{ "Progress", "DayNum", "Cd" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.SaveBook), global::ROLE.SaveBook.Parser, new[]{ "Book", "Datetime", "RoleId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.Topic), global::ROLE.Topic.Parser, new[]{ "TopicId", "PractiseStep", "Datetime", "Star" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.SaveTopic), global::ROLE.SaveTopic.Parser, new[]{ "Topic", "RoleId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResSaveTopic), global::ROLE.ResSaveTopic.Parser, new[]{ "Datetime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.TopicItem), global::ROLE.TopicItem.Parser, new[]{ "Id", "PractiseStep", "Star" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.AllTopic), global::ROLE.AllTopic.Parser, new[]{ "Topic" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ReqReconnectCommon), global::ROLE.ReqReconnectCommon.Parser, new[]{ "ConnId", "Session", "AccountId", "Token" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ReqReconnectGame), global::ROLE.ReqReconnectGame.Parser, new[]{ "ConnId", "Session" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResReconnect), global::ROLE.ResReconnect.Parser, new[]{ "Ret", "Game" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ChangeName), global::ROLE.ChangeName.Parser, new[]{ "Name" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.NotifyChangeName), global::ROLE.NotifyChangeName.Parser, new[]{ "Pid", "Name" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResChangeName), global::ROLE.ResChangeName.Parser, new[]{ "Ret", "Name" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.SetLanguage), global::ROLE.SetLanguage.Parser, new[]{ "Language" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResSetLanguage), global::ROLE.ResSetLanguage.Parser, new[]{ "Ret", "Language" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RaceStar), global::ROLE.RaceStar.Parser, new[]{ "Star" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.QuestionNum), global::ROLE.QuestionNum.Parser, new[]{ "QuestionAll", "QuestionRight" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RaceNum), global::ROLE.RaceNum.Parser, new[]{ "RaceNum_", "RaceNumAll" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.UpdateCoin), global::ROLE.UpdateCoin.Parser, new[]{ "Coin" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.UpdateExp), global::ROLE.UpdateExp.Parser, new[]{ "Exp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.UpdateLevel), global::ROLE.UpdateLevel.Parser, new[]{ "Level" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.StudyReport), global::ROLE.StudyReport.Parser, new[]{ "LearnTime", "LearnCreature", "ReviseCreature", "LearnDay", "RoleId", "TodayStar", "TopicPracticeRight", "TopicPracticeWrong", "TodayGarbage", "TopicPracticeToday", "TopicPracticeHistory", "LearnTopicToday", "LearnTopicHistory" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.StudyReportV2), global::ROLE.StudyReportV2.Parser, new[]{ "TodayLearnTime", "TodayLearnCreature", "TodayEncyclopedia", "TodayStar", "TodayTopicPractice", "TodayRaceNum", "TodayWords", "TodayEnglish", "TopicPractice", "RaceNum", "Encyclopedia", "English", "Words", "LearnCreature", "LearnDay" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.NewGuidData), global::ROLE.NewGuidData.Parser, new[]{ "Step" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RechargeInfo), global::ROLE.RechargeInfo.Parser, new[]{ "Id", "Type", "Cd", "Num" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.MountInfo), global::ROLE.MountInfo.Parser, new[]{ "Mountid", "Timeout" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RoleInitInfo), global::ROLE.RoleInitInfo.Parser, new[]{ "Mount", "AppleCode", "GuoqingRewardtime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResTopicMainData), global::ROLE.ResTopicMainData.Parser, new[]{ "TopicId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.TopicStar), global::ROLE.TopicStar.Parser, new[]{ "GameId", "Star", "TopicId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RspTopicMainData), global::ROLE.RspTopicMainData.Parser, new[]{ "StarData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.TopicSettlement), global::ROLE.TopicSettlement.Parser, new[]{ "GameId", "TopicId", "Star" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.ResTopicSettlement), global::ROLE.ResTopicSettlement.Parser, new[]{ "Items" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.RoleLoginState), global::ROLE.RoleLoginState.Parser, new[]{ "State" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ROLE.IntList), global::ROLE.IntList.Parser, new[]{ "Id" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
