/*
 * Defines five protobuf message types for role handling: a role-list request, a list of
 * COMMON.Surface entries, a create-role request and its reply, and a login-role request. Each
 * class keeps its fields in private members that default to empty strings, zero or null.
 * CalculateSize and WriteTo emit only the fields that differ from those defaults, in ascending
 * field order. MergeFrom(CodedInputStream) reads tags in a loop and assigns or merges each known
 * field. Each class's copy constructor, Equals and GetHashCode cover every one of its fields, so
 * adding a field means updating all of these members together.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ROLE {

#region Messages
/// <summary>
/// 登陆角色
/// </summary>
  public sealed class ReqRoleList : pb::IMessage<ReqRoleList> {
    /// <summary>
    /// Parser creates each instance through this factory and then merges the input into it, so
    /// fields missing from the input keep their empty defaults.
    /// </summary>
    private static readonly pb::MessageParser<ReqRoleList> _parser = new pb::MessageParser<ReqRoleList>(() => new ReqRoleList());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqRoleList() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqRoleList(ReqRoleList other) : this() {
      // Strings are immutable, so copying the references gives a clone that later setter calls on
      // either object cannot affect.
      channel_ = other.channel_;
      deviceId_ = other.deviceId_;
      appVer_ = other.appVer_;
      clientIp_ = other.clientIp_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ReqRoleList> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 picks this type from RoleReflection's message list; each class in this namespace
      // uses its own index, 0 through 4, in declaration order.
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqRoleList Clone() {
      // Goes through the copy constructor, so Clone copies exactly the fields that constructor
      // copies.
      return new ReqRoleList(this);
    }

    /// <summary>Field number for the "channel" field.</summary>
    public const int ChannelFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string rather than null; every Length check below relies on this field
    /// never being null.
    /// </summary>
    private string channel_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Channel {
      get { return channel_; }
      set {
        // CheckNotNull throws on null, which keeps the non-null rule; assign an empty string to
        // clear the field instead.
        channel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "deviceId" field.</summary>
    public const int DeviceIdFieldNumber = 2;
    private string deviceId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string DeviceId {
      get { return deviceId_; }
      set {
        deviceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "appVer" field.</summary>
    public const int AppVerFieldNumber = 3;
    private string appVer_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AppVer {
      get { return appVer_; }
      set {
        appVer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "clientIp" field.</summary>
    public const int ClientIpFieldNumber = 4;
    private string clientIp_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ClientIp {
      get { return clientIp_; }
      set {
        clientIp_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as cast turns any argument that is not a ReqRoleList into null, which the typed
      // overload then rejects.
      return Equals(other as ReqRoleList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ReqRoleList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Comparing an instance with itself returns true without comparing any fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String == compares ordinally, so values that differ only in letter case are unequal.
      if (Channel != other.Channel) return false;
      if (DeviceId != other.DeviceId) return false;
      if (AppVer != other.AppVer) return false;
      if (ClientIp != other.ClientIp) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-empty field, so an all-default message hashes
      // to 1; equal messages have the same non-empty fields and therefore the same hash.
      int hash = 1;
      if (Channel.Length != 0) hash ^= Channel.GetHashCode();
      if (DeviceId.Length != 0) hash ^= DeviceId.GetHashCode();
      if (AppVer.Length != 0) hash ^= AppVer.GetHashCode();
      if (ClientIp.Length != 0) hash ^= ClientIp.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the fields as JSON text for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 with wire type 2 (length-delimited): 1 shifted left by 3 gives 8, and
      // adding 2 gives 10. Likewise 18, 26 and 34 are fields 2, 3 and 4. Empty strings are
      // skipped, so a default message writes zero bytes.
      if (Channel.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Channel);
      }
      if (DeviceId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(DeviceId);
      }
      if (AppVer.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AppVer);
      }
      if (ClientIp.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ClientIp);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must agree byte for byte with WriteTo. Each present string costs one tag byte plus its
      // length prefix and its UTF-8 bytes; for example, Channel "abc" adds 1 + 1 + 3 = 5.
      int size = 0;
      if (Channel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Channel);
      }
      if (DeviceId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceId);
      }
      if (AppVer.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppVer);
      }
      if (ClientIp.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientIp);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ReqRoleList other) {
      // Merging null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-empty source strings overwrite, so a merge can set a field but can never clear it
      // back to empty.
      if (other.Channel.Length != 0) {
        Channel = other.Channel;
      }
      if (other.DeviceId.Length != 0) {
        DeviceId = other.DeviceId;
      }
      if (other.AppVer.Length != 0) {
        AppVer = other.AppVer;
      }
      if (other.ClientIp.Length != 0) {
        ClientIp = other.ClientIp;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; when a tag appears more
      // than once, the last string read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not stored anywhere, so their data is absent when this
            // message is written out again.
            input.SkipLastField();
            break;
          case 10: {
            Channel = input.ReadString();
            break;
          }
          case 18: {
            DeviceId = input.ReadString();
            break;
          }
          case 26: {
            AppVer = input.ReadString();
            break;
          }
          case 34: {
            ClientIp = input.ReadString();
            break;
          }
        }
      }
    }
  }

  public sealed class RoleList : pb::IMessage<RoleList> {
    /// <summary>
    /// Holds a single repeated COMMON.Surface field; the list object is created once and never
    /// replaced, so callers edit it in place through RoleList_.
    /// </summary>
    private static readonly pb::MessageParser<RoleList> _parser = new pb::MessageParser<RoleList>(() => new RoleList());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RoleList() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RoleList(RoleList other) : this() {
      // Cloning the list means the copy does not share its RepeatedField instance with the source.
      roleList_ = other.roleList_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<RoleList> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RoleList Clone() {
      return new RoleList(this);
    }

    /// <summary>Field number for the "RoleList" field.</summary>
    public const int RoleList_FieldNumber = 1;
    /// <summary>
    /// This codec pairs tag 10 (field 1, length-delimited) with Surface's parser; WriteTo,
    /// CalculateSize and MergeFrom all use it, which keeps the three in step.
    /// </summary>
    private static readonly pb::FieldCodec<global::COMMON.Surface> _repeated_roleList_codec
        = pb::FieldCodec.ForMessage(10, global::COMMON.Surface.Parser);
    /// <summary>
    /// The field is readonly and the property has no setter, so the property returns the same
    /// instance for the object's whole lifetime.
    /// </summary>
    private readonly pbc::RepeatedField<global::COMMON.Surface> roleList_ = new pbc::RepeatedField<global::COMMON.Surface>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::COMMON.Surface> RoleList_ {
      get { return roleList_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as RoleList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(RoleList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares elements in order, so the same roles in a different order
      // make two messages unequal.
      if(!roleList_.Equals(other.roleList_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Unlike the scalar fields in the other classes, the list hash is XORed in even when the
      // list is empty.
      hash ^= roleList_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each Surface is written as its own tag-10 record in list order; an empty list writes
      // nothing.
      roleList_.WriteTo(output, _repeated_roleList_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Uses the same codec as WriteTo, so the size covers one tag byte, a length prefix and the
      // body for every element.
      size += roleList_.CalculateSize(_repeated_roleList_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(RoleList other) {
      if (other == null) {
        return;
      }
      // Appends the other list's entries after the existing ones, so merging grows the list rather
      // than replacing it.
      roleList_.Add(other.roleList_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 record appends one Surface, so records accumulate in the order they
            // arrive.
            roleList_.AddEntriesFrom(input, _repeated_roleList_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 创角
  /// </summary>
  public sealed class ReqCreateRole : pb::IMessage<ReqCreateRole> {
    private static readonly pb::MessageParser<ReqCreateRole> _parser = new pb::MessageParser<ReqCreateRole>(() => new ReqCreateRole());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqCreateRole() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqCreateRole(ReqCreateRole other) : this() {
      // Surface is cloned only when present; a null source leaves the copy's surface null as well,
      // which WriteTo and CalculateSize treat as absent.
      Surface = other.surface_ != null ? other.Surface.Clone() : null;
      channel_ = other.channel_;
      deviceId_ = other.deviceId_;
      appVer_ = other.appVer_;
      clientIp_ = other.clientIp_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ReqCreateRole> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqCreateRole Clone() {
      return new ReqCreateRole(this);
    }

    /// <summary>Field number for the "surface" field.</summary>
    public const int SurfaceFieldNumber = 1;
    /// <summary>
    /// Null means absent here: unlike the string fields, the setter accepts null, and every method
    /// checks surface_ before using it.
    /// </summary>
    private global::COMMON.Surface surface_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::COMMON.Surface Surface {
      get { return surface_; }
      set {
        surface_ = value;
      }
    }

    /// <summary>Field number for the "channel" field.</summary>
    public const int ChannelFieldNumber = 2;
    private string channel_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Channel {
      get { return channel_; }
      set {
        channel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "deviceId" field.</summary>
    public const int DeviceIdFieldNumber = 3;
    private string deviceId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string DeviceId {
      get { return deviceId_; }
      set {
        deviceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "appVer" field.</summary>
    public const int AppVerFieldNumber = 4;
    private string appVer_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AppVer {
      get { return appVer_; }
      set {
        appVer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "clientIp" field.</summary>
    public const int ClientIpFieldNumber = 5;
    private string clientIp_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ClientIp {
      get { return clientIp_; }
      set {
        clientIp_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ReqCreateRole);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ReqCreateRole other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise calls Surface's own Equals.
      if (!object.Equals(Surface, other.Surface)) return false;
      if (Channel != other.Channel) return false;
      if (DeviceId != other.DeviceId) return false;
      if (AppVer != other.AppVer) return false;
      if (ClientIp != other.ClientIp) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (surface_ != null) hash ^= Surface.GetHashCode();
      if (Channel.Length != 0) hash ^= Channel.GetHashCode();
      if (DeviceId.Length != 0) hash ^= DeviceId.GetHashCode();
      if (AppVer.Length != 0) hash ^= AppVer.GetHashCode();
      if (ClientIp.Length != 0) hash ^= ClientIp.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // The Surface submessage takes field 1 with tag 10, which shifts the strings to fields 2
      // through 5 (tags 18 to 42), so their tags differ from the ones in ReqRoleList.
      if (surface_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Surface);
      }
      if (Channel.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Channel);
      }
      if (DeviceId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(DeviceId);
      }
      if (AppVer.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AppVer);
      }
      if (ClientIp.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(ClientIp);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (surface_ != null) {
        // ComputeMessageSize includes the length prefix that WriteMessage writes before the nested
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Surface);
      }
      if (Channel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Channel);
      }
      if (DeviceId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceId);
      }
      if (AppVer.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppVer);
      }
      if (ClientIp.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientIp);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ReqCreateRole other) {
      if (other == null) {
        return;
      }
      // A present source Surface is merged field by field into the existing one, which is first
      // created empty if needed, rather than replacing it.
      if (other.surface_ != null) {
        if (surface_ == null) {
          surface_ = new global::COMMON.Surface();
        }
        Surface.MergeFrom(other.Surface);
      }
      if (other.Channel.Length != 0) {
        Channel = other.Channel;
      }
      if (other.DeviceId.Length != 0) {
        DeviceId = other.DeviceId;
      }
      if (other.AppVer.Length != 0) {
        AppVer = other.AppVer;
      }
      if (other.ClientIp.Length != 0) {
        ClientIp = other.ClientIp;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A repeated tag 10 merges into the Surface already read instead of starting a fresh
            // one.
            if (surface_ == null) {
              surface_ = new global::COMMON.Surface();
            }
            input.ReadMessage(surface_);
            break;
          }
          case 18: {
            Channel = input.ReadString();
            break;
          }
          case 26: {
            DeviceId = input.ReadString();
            break;
          }
          case 34: {
            AppVer = input.ReadString();
            break;
          }
          case 42: {
            ClientIp = input.ReadString();
            break;
          }
        }
      }
    }
  }

  public sealed class ResCreateRole : pb::IMessage<ResCreateRole> {
    private static readonly pb::MessageParser<ResCreateRole> _parser = new pb::MessageParser<ResCreateRole>(() => new ResCreateRole());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResCreateRole() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResCreateRole(ResCreateRole other) : this() {
      ret_ = other.ret_;
      // Role is cloned when present so that the copy and the source do not share a Surface object.
      Role = other.role_ != null ? other.Role.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ResCreateRole> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ResCreateRole Clone() {
      return new ResCreateRole(this);
    }

    /// <summary>Field number for the "ret" field.</summary>
    public const int RetFieldNumber = 1;
    /// <summary>
    /// Defaults to 0, and WriteTo skips 0, so a reply with Ret 0 and no role serialises to zero
    /// bytes.
    /// </summary>
    private int ret_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Ret {
      get { return ret_; }
      set {
        ret_ = value;
      }
    }

    /// <summary>Field number for the "role" field.</summary>
    public const int RoleFieldNumber = 2;
    private global::COMMON.Surface role_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::COMMON.Surface Role {
      get { return role_; }
      set {
        role_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ResCreateRole);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ResCreateRole other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Ret != other.Ret) return false;
      if (!object.Equals(Role, other.Role)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Ret 0 is left out of the hash, just as WriteTo leaves it out of the output.
      if (Ret != 0) hash ^= Ret.GetHashCode();
      if (role_ != null) hash ^= Role.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Ret != 0) {
        // Tag 8 is field 1 with wire type 0 (varint): 1 shifted left by 3, plus 0.
        output.WriteRawTag(8);
        output.WriteInt32(Ret);
      }
      if (role_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Role);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Ret != 0) {
        // Int32 uses varint encoding: Ret 1 costs 1 tag byte plus 1 value byte, while any negative
        // value takes 10 value bytes because it is sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Ret);
      }
      if (role_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Role);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ResCreateRole other) {
      if (other == null) {
        return;
      }
      // A zero Ret in the source cannot overwrite a non-zero Ret here.
      if (other.Ret != 0) {
        Ret = other.Ret;
      }
      if (other.role_ != null) {
        if (role_ == null) {
          role_ = new global::COMMON.Surface();
        }
        Role.MergeFrom(other.Role);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Ret = input.ReadInt32();
            break;
          }
          case 18: {
            if (role_ == null) {
              role_ = new global::COMMON.Surface();
            }
            // Reads the nested bytes into the existing role, so a repeated tag 18 merges rather
            // than replaces.
            input.ReadMessage(role_);
            break;
          }
        }
      }
    }
  }

  public sealed class ReqLoginRole : pb::IMessage<ReqLoginRole> {
    private static readonly pb::MessageParser<ReqLoginRole> _parser = new pb::MessageParser<ReqLoginRole>(() => new ReqLoginRole());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqLoginRole() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqLoginRole(ReqLoginRole other) : this() {
      // Field numbers here are roleId 1, clientIp 2, appVer 3, deviceId 4 and channel 5. The
      // same-named strings therefore use different tags than in ReqRoleList and ReqCreateRole, so
      // one message cannot be parsed as another.
      roleId_ = other.roleId_;
      clientIp_ = other.clientIp_;
      appVer_ = other.appVer_;
      deviceId_ = other.deviceId_;
      channel_ = other.channel_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ReqLoginRole> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReqLoginRole Clone() {
      return new ReqLoginRole(this);
    }

    /// <summary>Field number for the "roleId" field.</summary>
    public const int RoleIdFieldNumber = 1;
    /// <summary>
    /// 0 is the default and is never written, so a role id of 0 cannot be told apart from an unset
    /// one after a round trip.
    /// </summary>
    private ulong roleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong RoleId {
      get { return roleId_; }
      set {
        roleId_ = value;
      }
    }

    /// <summary>Field number for the "clientIp" field.</summary>
    public const int ClientIpFieldNumber = 2;
    private string clientIp_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ClientIp {
      get { return clientIp_; }
      set {
        clientIp_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "appVer" field.</summary>
    public const int AppVerFieldNumber = 3;
    private string appVer_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AppVer {
      get { return appVer_; }
      set {
        appVer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "deviceId" field.</summary>
    public const int DeviceIdFieldNumber = 4;
    private string deviceId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string DeviceId {
      get { return deviceId_; }
      set {
        deviceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "channel" field.</summary>
    public const int ChannelFieldNumber = 5;
    private string channel_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Channel {
      get { return channel_; }
      set {
        channel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ReqLoginRole);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ReqLoginRole other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (RoleId != other.RoleId) return false;
      if (ClientIp != other.ClientIp) return false;
      if (AppVer != other.AppVer) return false;
      if (DeviceId != other.DeviceId) return false;
      if (Channel != other.Channel) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // ulong's GetHashCode folds the 64-bit value into an int before the XOR.
      if (RoleId != 0UL) hash ^= RoleId.GetHashCode();
      if (ClientIp.Length != 0) hash ^= ClientIp.GetHashCode();
      if (AppVer.Length != 0) hash ^= AppVer.GetHashCode();
      if (DeviceId.Length != 0) hash ^= DeviceId.GetHashCode();
      if (Channel.Length != 0) hash ^= Channel.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (RoleId != 0UL) {
        output.WriteRawTag(8);
        // Written as an unsigned varint, and CalculateSize uses ComputeUInt64Size so the two
        // agree; for example, RoleId 300 needs 2 value bytes plus the tag byte.
        output.WriteUInt64(RoleId);
      }
      if (ClientIp.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ClientIp);
      }
      if (AppVer.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AppVer);
      }
      if (DeviceId.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(DeviceId);
      }
      if (Channel.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Channel);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (RoleId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(RoleId);
      }
      if (ClientIp.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientIp);
      }
      if (AppVer.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppVer);
      }
      if (DeviceId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceId);
      }
      if (Channel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Channel);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ReqLoginRole other) {
      if (other == null) {
        return;
      }
      // As with the strings, only a non-zero source RoleId overwrites the current value.
      if (other.RoleId != 0UL) {
        RoleId = other.RoleId;
      }
      if (other.ClientIp.Length != 0) {
        ClientIp = other.ClientIp;
      }
      if (other.AppVer.Length != 0) {
        AppVer = other.AppVer;
      }
      if (other.DeviceId.Length != 0) {
        DeviceId = other.DeviceId;
      }
      if (other.Channel.Length != 0) {
        Channel = other.Channel;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Tag 8 reads the role id as a varint; a later occurrence overwrites an earlier one.
            RoleId = input.ReadUInt64();
            break;
          }
          case 18: {
            ClientIp = input.ReadString();
            break;
          }
          case 26: {
            AppVer = input.ReadString();
            break;
          }
          case 34: {
            DeviceId = input.ReadString();
            break;
          }
          // Tag 42 is field 5 with wire type 2: 5 × 8 + 2.
          case 42: {
            Channel = input.ReadString();
            break;
          }
        }
      }
    }
  }

#endregion

}

#endregion Designer generated code
