/*
 * Defines three protobuf message classes for a document translation service: a chunk that holds
 * either a request header or a block of raw bytes, a response that holds a document id-and-key
 * message, and a translate request that names the document, languages, formality, termbase and
 * file types. Each class works the same way: properties hold the values, CalculateSize and WriteTo
 * encode them in field order, each behind a one-byte tag, and MergeFrom(CodedInputStream) decodes
 * them by switching on those same tag values. A field left at its default value is skipped when
 * writing, sizing and hashing, and when merging from another instance, so it never overwrites a
 * value that is already set. Fields the reader does not recognize are kept in _unknownFields and
 * written back after the known ones, so re-encoding keeps them.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DeepL.PB.DocumentTranslation.V2 {

  #region Messages
  /// <summary>
  /// A oneof message: at most one of HeaderChunk or DataChunk is set at a time, tracked by
  /// chunkCase_, and both share the single chunk_ slot.
  /// </summary>
  public sealed class AddDocumentRequestChunk : pb::IMessage<AddDocumentRequestChunk>
  {
    /// <summary>
    /// Shared parser whose factory creates an empty instance; ParseFrom-style calls fill that
    /// instance through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<AddDocumentRequestChunk> _parser = new pb::MessageParser<AddDocumentRequestChunk>(() => new AddDocumentRequestChunk());
    /// <summary>
    /// Wire fields with no matching case in MergeFrom are stored here and appended on WriteTo; it
    /// stays null until the first unknown field is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AddDocumentRequestChunk> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 4 into the message types of the shared file descriptor; it must match this message's
      // position there, or reflection and JSON formatting would describe the wrong type.
      get { return global::DeepL.PB.DocumentTranslation.V2.DocumentTranslationServiceReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddDocumentRequestChunk() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddDocumentRequestChunk(AddDocumentRequestChunk other) : this() {
      // Copies only the active branch; with ChunkCase None nothing is assigned, so the copy stays
      // empty.
      switch (other.ChunkCase) {
        case ChunkOneofCase.HeaderChunk:
          // The header is cloned deeply, so changing the copy's header leaves the original
          // untouched.
          HeaderChunk = other.HeaderChunk.Clone();
          break;
        case ChunkOneofCase.DataChunk:
          // ByteString is immutable, so the copy can share the same instance.
          DataChunk = other.DataChunk;
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddDocumentRequestChunk Clone() {
      return new AddDocumentRequestChunk(this);
    }

    public const int HeaderChunkFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddDocumentRequestHeader HeaderChunk {
      // Returns null unless the header branch is active, so reading HeaderChunk while a data chunk
      // is set gives null, not the bytes.
      get { return chunkCase_ == ChunkOneofCase.HeaderChunk ? (AddDocumentRequestHeader) chunk_ : null; }
      set {
        chunk_ = value;
        // Assigning null clears the whole oneof, data branch included; any non-null header
        // replaces whatever branch was active.
        chunkCase_ = value == null ? ChunkOneofCase.None : ChunkOneofCase.HeaderChunk;
      }
    }

    public const int DataChunkFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString DataChunk {
      // Returns ByteString.Empty rather than null when the data branch is inactive, so callers
      // cannot tell an unset chunk from an empty one without ChunkCase.
      get { return chunkCase_ == ChunkOneofCase.DataChunk ? (pb::ByteString) chunk_ : pb::ByteString.Empty; }
      set {
        // Null throws here instead of clearing the oneof, unlike the HeaderChunk setter; an empty
        // ByteString is allowed and still marks the data branch active.
        chunk_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        chunkCase_ = ChunkOneofCase.DataChunk;
      }
    }

    /// <summary>
    /// Holds either an AddDocumentRequestHeader or a ByteString; its real type is known only
    /// through chunkCase_, which every getter checks before casting.
    /// </summary>
    private object chunk_;
    /// <summary>
    /// The numeric values equal the field numbers, 1 for the header and 2 for the data, and None is
    /// 0.
    /// </summary>
    public enum ChunkOneofCase {
      None = 0,
      HeaderChunk = 1,
      DataChunk = 2,
    }
    private ChunkOneofCase chunkCase_ = ChunkOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChunkOneofCase ChunkCase {
      get { return chunkCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearChunk() {
      // Both fields are reset so that no stale object stays behind an inactive case.
      chunkCase_ = ChunkOneofCase.None;
      chunk_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AddDocumentRequestChunk);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AddDocumentRequestChunk other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Object.Equals handles the null that HeaderChunk returns when the header branch is inactive
      // on either side.
      if (!object.Equals(HeaderChunk, other.HeaderChunk)) return false;
      // ByteString's != compares contents, so two distinct instances holding the same bytes count
      // as equal.
      if (DataChunk != other.DataChunk) return false;
      // Needed because an unset chunk and a data chunk with empty bytes both show a null header
      // and ByteString.Empty; only the case tells them apart.
      if (ChunkCase != other.ChunkCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each set part; an unset message with no unknown fields hashes to
      // 1.
      int hash = 1;
      if (chunkCase_ == ChunkOneofCase.HeaderChunk) hash ^= HeaderChunk.GetHashCode();
      if (chunkCase_ == ChunkOneofCase.DataChunk) hash ^= DataChunk.GetHashCode();
      // Mixing in the case keeps an empty data chunk (case 2) from hashing the same as a data
      // chunk with no case, because ByteString.Empty's hash would otherwise be the only
      // difference.
      hash ^= (int) chunkCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (chunkCase_ == ChunkOneofCase.HeaderChunk) {
        // Tag 10 is field 1 with wire type 2 (length-delimited), computed as (1 << 3) | 2;
        // WriteMessage writes the length prefix and then the header's bytes.
        output.WriteRawTag(10);
        output.WriteMessage(HeaderChunk);
      }
      if (chunkCase_ == ChunkOneofCase.DataChunk) {
        // Tag 18 is field 2, length-delimited: (2 << 3) | 2.
        output.WriteRawTag(18);
        output.WriteBytes(DataChunk);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (chunkCase_ == ChunkOneofCase.HeaderChunk) {
        // The 1 counts the single tag byte; ComputeMessageSize includes the varint length prefix
        // along with the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HeaderChunk);
      }
      if (chunkCase_ == ChunkOneofCase.DataChunk) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(DataChunk);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AddDocumentRequestChunk other) {
      if (other == null) {
        return;
      }
      // Only the other message's active branch is merged; if the other has no case set, this
      // instance keeps its own branch.
      switch (other.ChunkCase) {
        case ChunkOneofCase.HeaderChunk:
          // If this instance currently holds a data chunk, HeaderChunk reads as null, so a fresh
          // header is made and the setter replaces the bytes with it.
          if (HeaderChunk == null) {
            HeaderChunk = new global::DeepL.PB.DocumentTranslation.V2.AddDocumentRequestHeader();
          }
          // Merging into the existing header combines fields rather than replacing the whole
          // header.
          HeaderChunk.MergeFrom(other.HeaderChunk);
          break;
        case ChunkOneofCase.DataChunk:
          // Bytes are replaced, not appended; a previous header in this instance is dropped.
          DataChunk = other.DataChunk;
          break;
      }

      // Keeps unknown fields from both sides, this instance's first.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current message's length limit, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with an unexpected wire
            // type, is kept as an unknown field rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            global::DeepL.PB.DocumentTranslation.V2.AddDocumentRequestHeader subBuilder = new global::DeepL.PB.DocumentTranslation.V2.AddDocumentRequestHeader();
            // When a header is already active, its fields are copied into the new builder first,
            // so a header that arrives in several pieces on the wire is merged, not overwritten.
            if (chunkCase_ == ChunkOneofCase.HeaderChunk) {
              subBuilder.MergeFrom(HeaderChunk);
            }
            input.ReadMessage(subBuilder);
            // Assigning through the setter switches the case to header even if a data chunk was
            // read earlier in the same stream.
            HeaderChunk = subBuilder;
            break;
          }
          case 18: {
            // A later data field replaces any header read before it, since both share chunk_.
            DataChunk = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one optional DocumentIdAndKey message; a null value means the field is absent and
  /// nothing is written for it.
  /// </summary>
  public sealed class AddDocumentResponse : pb::IMessage<AddDocumentResponse>
  {
    private static readonly pb::MessageParser<AddDocumentResponse> _parser = new pb::MessageParser<AddDocumentResponse>(() => new AddDocumentResponse());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AddDocumentResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 in the shared descriptor's message list; it must stay in step with this class's
      // position there.
      get { return global::DeepL.PB.DocumentTranslation.V2.DocumentTranslationServiceReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddDocumentResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddDocumentResponse(AddDocumentResponse other) : this() {
      // Deep copy: the nested id-and-key message is cloned, so the two responses do not share it.
      idAndKey_ = other.idAndKey_ != null ? other.idAndKey_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AddDocumentResponse Clone() {
      return new AddDocumentResponse(this);
    }

    public const int IdAndKeyFieldNumber = 1;
    private DocumentIdAndKey idAndKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DocumentIdAndKey IdAndKey {
      get { return idAndKey_; }
      set {
        // Null is allowed here and marks the field as absent, unlike the data-chunk setter above.
        idAndKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AddDocumentResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AddDocumentResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Delegates to DocumentIdAndKey's own equality; two null values count as equal.
      if (!object.Equals(IdAndKey, other.IdAndKey)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Skipped when null, so a response with neither the field nor unknown fields hashes to 1.
      if (idAndKey_ != null) hash ^= IdAndKey.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (idAndKey_ != null) {
        // Tag 10: field 1, length-delimited, holding the nested message with its length prefix.
        output.WriteRawTag(10);
        output.WriteMessage(IdAndKey);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (idAndKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IdAndKey);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AddDocumentResponse other) {
      if (other == null) {
        return;
      }
      // Merges field by field into an existing id-and-key instead of replacing it; a null on the
      // other side leaves this one unchanged.
      if (other.idAndKey_ != null) {
        if (idAndKey_ == null) {
          IdAndKey = new global::DeepL.PB.DocumentTranslation.V2.DocumentIdAndKey();
        }
        IdAndKey.MergeFrom(other.IdAndKey);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Created lazily so that ReadMessage can merge into it; a repeated field 1 on the wire
            // therefore accumulates into the same instance.
            if (idAndKey_ == null) {
              IdAndKey = new global::DeepL.PB.DocumentTranslation.V2.DocumentIdAndKey();
            }
            input.ReadMessage(IdAndKey);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Describes one translation job: the document being targeted, source and target languages,
  /// formality, an optional termbase, enum document types marked obsolete, and nullable extension
  /// strings.
  /// </summary>
  public sealed class TranslateDocumentRequest : pb::IMessage<TranslateDocumentRequest>
  {
    private static readonly pb::MessageParser<TranslateDocumentRequest> _parser = new pb::MessageParser<TranslateDocumentRequest>(() => new TranslateDocumentRequest());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TranslateDocumentRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 6 in the shared descriptor's message list; reordering the descriptor would break
      // this link.
      get { return global::DeepL.PB.DocumentTranslation.V2.DocumentTranslationServiceReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TranslateDocumentRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TranslateDocumentRequest(TranslateDocumentRequest other) : this() {
      // Nested messages are cloned deeply; enums are copied by value and strings are immutable, so
      // the copy shares no mutable state with the original.
      idAndKey_ = other.idAndKey_ != null ? other.idAndKey_.Clone() : null;
      sourceLanguage_ = other.sourceLanguage_;
      targetLanguage_ = other.targetLanguage_;
      formality_ = other.formality_;
      termbase_ = other.termbase_ != null ? other.termbase_.Clone() : null;
      inputDocumentType_ = other.inputDocumentType_;
      outputDocumentType_ = other.outputDocumentType_;
      // Goes through the properties rather than the fields, though both setters simply assign, so
      // a null on the original stays null.
      InputDocumentExtension = other.InputDocumentExtension;
      OutputDocumentExtension = other.OutputDocumentExtension;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TranslateDocumentRequest Clone() {
      return new TranslateDocumentRequest(this);
    }

    public const int IdAndKeyFieldNumber = 1;
    private DocumentIdAndKey idAndKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DocumentIdAndKey IdAndKey {
      get { return idAndKey_; }
      set {
        idAndKey_ = value;
      }
    }

    public const int SourceLanguageFieldNumber = 2;
    private global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage sourceLanguage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage SourceLanguage {
      get { return sourceLanguage_; }
      set {
        sourceLanguage_ = value;
      }
    }

    public const int TargetLanguageFieldNumber = 3;
    private global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage targetLanguage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage TargetLanguage {
      get { return targetLanguage_; }
      set {
        targetLanguage_ = value;
      }
    }

    public const int FormalityFieldNumber = 4;
    private global::DeepL.PB.DocumentTranslation.Common.Formality formality_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DeepL.PB.DocumentTranslation.Common.Formality Formality {
      get { return formality_; }
      set {
        formality_ = value;
      }
    }

    public const int TermbaseFieldNumber = 5;
    private global::DeepL.PB.DocumentTranslation.V2.Termbase termbase_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DeepL.PB.DocumentTranslation.V2.Termbase Termbase {
      get { return termbase_; }
      set {
        termbase_ = value;
      }
    }

    public const int InputDocumentTypeFieldNumber = 6;
    private global::DeepL.PB.DocumentTranslation.Common.DocumentType inputDocumentType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::DeepL.PB.DocumentTranslation.Common.DocumentType InputDocumentType {
      get { return inputDocumentType_; }
      set {
        inputDocumentType_ = value;
      }
    }

    public const int OutputDocumentTypeFieldNumber = 7;
    private global::DeepL.PB.DocumentTranslation.Common.DocumentType outputDocumentType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.ObsoleteAttribute]
    public global::DeepL.PB.DocumentTranslation.Common.DocumentType OutputDocumentType {
      get { return outputDocumentType_; }
      set {
        outputDocumentType_ = value;
      }
    }

    public const int InputDocumentExtensionFieldNumber = 8;
    /// <summary>
    /// A string-wrapper codec for tag 66 (field 8, length-delimited): the value travels as a nested
    /// wrapper message, so null means absent and an empty string is still sent.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_inputDocumentExtension_codec = pb::FieldCodec.ForClassWrapper<string>(66);
    private string inputDocumentExtension_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InputDocumentExtension {
      get { return inputDocumentExtension_; }
      set {
        inputDocumentExtension_ = value;
      }
    }

    public const int OutputDocumentExtensionFieldNumber = 9;
    /// <summary>
    /// The same wrapper codec for field 9, tag 74 = (9 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<string> _single_outputDocumentExtension_codec = pb::FieldCodec.ForClassWrapper<string>(74);
    private string outputDocumentExtension_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OutputDocumentExtension {
      get { return outputDocumentExtension_; }
      set {
        outputDocumentExtension_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TranslateDocumentRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TranslateDocumentRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(IdAndKey, other.IdAndKey)) return false;
      // Enum comparison is by numeric value, so a value read from the wire that has no named
      // member still compares correctly.
      if (SourceLanguage != other.SourceLanguage) return false;
      if (TargetLanguage != other.TargetLanguage) return false;
      if (Formality != other.Formality) return false;
      if (!object.Equals(Termbase, other.Termbase)) return false;
      if (InputDocumentType != other.InputDocumentType) return false;
      if (OutputDocumentType != other.OutputDocumentType) return false;
      if (InputDocumentExtension != other.InputDocumentExtension) return false;
      if (OutputDocumentExtension != other.OutputDocumentExtension) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (idAndKey_ != null) hash ^= IdAndKey.GetHashCode();
      // Default values are left out of the hash, matching what WriteTo omits; identical values XOR
      // together, so equal source and target languages cancel each other out of the hash.
      if (SourceLanguage != global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage.Unspecified) hash ^= SourceLanguage.GetHashCode();
      if (TargetLanguage != global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage.Unspecified) hash ^= TargetLanguage.GetHashCode();
      if (Formality != global::DeepL.PB.DocumentTranslation.Common.Formality.Default) hash ^= Formality.GetHashCode();
      if (termbase_ != null) hash ^= Termbase.GetHashCode();
      // Txt acts as the unset value for both document types: it is never written, hashed, or
      // merged over another value.
      if (InputDocumentType != global::DeepL.PB.DocumentTranslation.Common.DocumentType.Txt) hash ^= InputDocumentType.GetHashCode();
      if (OutputDocumentType != global::DeepL.PB.DocumentTranslation.Common.DocumentType.Txt) hash ^= OutputDocumentType.GetHashCode();
      // A null extension adds nothing, but an empty string does add its hash, consistent with the
      // wrapper sending an empty value.
      if (inputDocumentExtension_ != null) hash ^= InputDocumentExtension.GetHashCode();
      if (outputDocumentExtension_ != null) hash ^= OutputDocumentExtension.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, followed by unknown fields, so the
      // output is stable for equal messages.
      if (idAndKey_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(IdAndKey);
      }
      if (SourceLanguage != global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage.Unspecified) {
        // Tag 16 is field 2 with wire type 0 (varint); the enum goes out as its integer value.
        output.WriteRawTag(16);
        output.WriteEnum((int) SourceLanguage);
      }
      if (TargetLanguage != global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage.Unspecified) {
        // Tags 24, 32, 48 and 56 follow the same pattern for fields 3, 4, 6 and 7: (field << 3) |
        // 0.
        output.WriteRawTag(24);
        output.WriteEnum((int) TargetLanguage);
      }
      if (Formality != global::DeepL.PB.DocumentTranslation.Common.Formality.Default) {
        output.WriteRawTag(32);
        output.WriteEnum((int) Formality);
      }
      if (termbase_ != null) {
        // Tag 42 is field 5, length-delimited, for the nested termbase message.
        output.WriteRawTag(42);
        output.WriteMessage(Termbase);
      }
      if (InputDocumentType != global::DeepL.PB.DocumentTranslation.Common.DocumentType.Txt) {
        output.WriteRawTag(48);
        output.WriteEnum((int) InputDocumentType);
      }
      if (OutputDocumentType != global::DeepL.PB.DocumentTranslation.Common.DocumentType.Txt) {
        output.WriteRawTag(56);
        output.WriteEnum((int) OutputDocumentType);
      }
      if (inputDocumentExtension_ != null) {
        // The codec writes tag 66, then the wrapper's length and the string; an empty string still
        // produces output here, since only null is skipped.
        _single_inputDocumentExtension_codec.WriteTagAndValue(output, InputDocumentExtension);
      }
      if (outputDocumentExtension_ != null) {
        _single_outputDocumentExtension_codec.WriteTagAndValue(output, OutputDocumentExtension);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each fixed field costs one tag byte plus its encoded value; for example a non-default enum
      // whose value is 3 costs 1 + 1 = 2 bytes.
      if (idAndKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IdAndKey);
      }
      if (SourceLanguage != global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage.Unspecified) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SourceLanguage);
      }
      if (TargetLanguage != global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage.Unspecified) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) TargetLanguage);
      }
      if (Formality != global::DeepL.PB.DocumentTranslation.Common.Formality.Default) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Formality);
      }
      if (termbase_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Termbase);
      }
      if (InputDocumentType != global::DeepL.PB.DocumentTranslation.Common.DocumentType.Txt) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) InputDocumentType);
      }
      if (OutputDocumentType != global::DeepL.PB.DocumentTranslation.Common.DocumentType.Txt) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) OutputDocumentType);
      }
      if (inputDocumentExtension_ != null) {
        // The codec's size already includes the tag and the wrapper framing, so no extra 1 is
        // added.
        size += _single_inputDocumentExtension_codec.CalculateSizeWithTag(InputDocumentExtension);
      }
      if (outputDocumentExtension_ != null) {
        size += _single_outputDocumentExtension_codec.CalculateSizeWithTag(OutputDocumentExtension);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TranslateDocumentRequest other) {
      if (other == null) {
        return;
      }
      // A present id-and-key or termbase on the other side is merged into ours; a null on the
      // other side changes nothing.
      if (other.idAndKey_ != null) {
        if (idAndKey_ == null) {
          IdAndKey = new global::DeepL.PB.DocumentTranslation.V2.DocumentIdAndKey();
        }
        IdAndKey.MergeFrom(other.IdAndKey);
      }
      // Only non-default values overwrite, so merging a request whose language is Unspecified
      // keeps this request's language.
      if (other.SourceLanguage != global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage.Unspecified) {
        SourceLanguage = other.SourceLanguage;
      }
      if (other.TargetLanguage != global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage.Unspecified) {
        TargetLanguage = other.TargetLanguage;
      }
      if (other.Formality != global::DeepL.PB.DocumentTranslation.Common.Formality.Default) {
        Formality = other.Formality;
      }
      if (other.termbase_ != null) {
        if (termbase_ == null) {
          Termbase = new global::DeepL.PB.DocumentTranslation.V2.Termbase();
        }
        Termbase.MergeFrom(other.Termbase);
      }
      // Txt counts as unset here too, so another request's Txt never replaces a different type
      // already set.
      if (other.InputDocumentType != global::DeepL.PB.DocumentTranslation.Common.DocumentType.Txt) {
        InputDocumentType = other.InputDocumentType;
      }
      if (other.OutputDocumentType != global::DeepL.PB.DocumentTranslation.Common.DocumentType.Txt) {
        OutputDocumentType = other.OutputDocumentType;
      }
      if (other.inputDocumentExtension_ != null) {
        // The other's value is taken when ours is null or theirs is non-empty; with ours "docx"
        // and theirs "", ours stays "docx", while ours null and theirs "" gives "".
        if (inputDocumentExtension_ == null || other.InputDocumentExtension.Length != 0) {
          InputDocumentExtension = other.InputDocumentExtension;
        }
      }
      if (other.outputDocumentExtension_ != null) {
        if (outputDocumentExtension_ == null || other.OutputDocumentExtension.Length != 0) {
          OutputDocumentExtension = other.OutputDocumentExtension;
        }
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Fields may arrive in any order or repeat; scalar fields keep the last value read, and
      // nested messages merge.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (idAndKey_ == null) {
              IdAndKey = new global::DeepL.PB.DocumentTranslation.V2.DocumentIdAndKey();
            }
            // Reads into the existing instance, so a repeated field 1 merges with the earlier one.
            input.ReadMessage(IdAndKey);
            break;
          }
          case 16: {
            // The varint is cast straight to the enum, so a number with no named member is kept as
            // is rather than dropped.
            SourceLanguage = (global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage) input.ReadEnum();
            break;
          }
          case 24: {
            TargetLanguage = (global::DeepL.PB.DocumentTranslation.Common.TranslationLanguage) input.ReadEnum();
            break;
          }
          case 32: {
            Formality = (global::DeepL.PB.DocumentTranslation.Common.Formality) input.ReadEnum();
            break;
          }
          case 42: {
            if (termbase_ == null) {
              Termbase = new global::DeepL.PB.DocumentTranslation.V2.Termbase();
            }
            input.ReadMessage(Termbase);
            break;
          }
          case 48: {
            InputDocumentType = (global::DeepL.PB.DocumentTranslation.Common.DocumentType) input.ReadEnum();
            break;
          }
          case 56: {
            OutputDocumentType = (global::DeepL.PB.DocumentTranslation.Common.DocumentType) input.ReadEnum();
            break;
          }
          case 66: {
            // Reads the wrapper message and yields its string, which is "" when the wrapper
            // carries no value.
            string value = _single_inputDocumentExtension_codec.Read(input);
            // Same rule as merging from another instance: an empty value sets the field only while
            // it is still null, so a later empty wrapper never clears an extension read earlier.
            if (inputDocumentExtension_ == null || value != "") {
              InputDocumentExtension = value;
            }
            break;
          }
          case 74: {
            string value = _single_outputDocumentExtension_codec.Read(input);
            // Mirrors field 8's rule for the output extension: a non-empty value always wins, an
            // empty one only fills a null.
            if (outputDocumentExtension_ == null || value != "") {
              OutputDocumentExtension = value;
            }
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
