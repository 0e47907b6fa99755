/*
 * Builds the protobuf file descriptor for the document translation v2 schema once and hands it out
 * through a static property, silencing warnings for missing XML docs (1591), obsolete members
 * (0612) and CLSCompliant attributes (3021). The static constructor decodes a base64 descriptor
 * into bytes. It then links that descriptor with five dependency descriptors: wrappers, document
 * type, formality, translation language and quota info. It also binds three enums and twenty-one
 * message types to their CLR types, parsers, property names and oneof names. Message reflection,
 * such as a message's Descriptor or JSON formatting, reaches its metadata through the resulting
 * FileDescriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DeepL.PB.DocumentTranslation.V2 {

  /// <summary>Holder for reflection information generated from document_translation/v2/document_translation_service.proto</summary>
  public static class DocumentTranslationServiceReflection {
    #region Descriptor
    /// <summary>File descriptor for document_translation/v2/document_translation_service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The C# runtime runs the static constructor before the first access to any static member,
      // so this getter sees the built descriptor rather than null. If building it threw, every
      // later access throws TypeInitializationException instead.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned in the static constructor and nowhere else in this class, so after type
    /// initialization it holds one shared FileDescriptor for the whole process.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this at most once per type and guards it against concurrent first access.
    /// Reading each dependency's Descriptor property inside the constructor triggers that
    /// dependency's own static constructor first. Those descriptors are therefore complete before
    /// this one is cross-linked to them.
    /// </summary>
    static DocumentTranslationServiceReflection() {
      // Convert.FromBase64String throws FormatException if the joined text is not valid base64.
      // The pieces must therefore be concatenated exactly as listed, with no characters added,
      // dropped or reordered. The resulting bytes are a serialized descriptor for the proto file
      // named in the summary above. It carries the message, enum and service definitions that the
      // next call parses and links.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cjpkb2N1bWVudF90cmFuc2xhdGlvbi92Mi9kb2N1bWVudF90cmFuc2xhdGlv",
            "bl9zZXJ2aWNlLnByb3RvEiBkZWVwbC5wYi5kb2N1bWVudF90cmFuc2xhdGlv",
            "bi52MhoeZ29vZ2xlL3Byb3RvYnVmL3dyYXBwZXJzLnByb3RvGi9kb2N1bWVu",
            "dF90cmFuc2xhdGlvbi9jb21tb24vZG9jdW1lbnRfdHlwZS5wcm90bxorZG9j",
            "dW1lbnRfdHJhbnNsYXRpb24vY29tbW9uL2Zvcm1hbGl0eS5wcm90bxo2ZG9j",
            "dW1lbnRfdHJhbnNsYXRpb24vY29tbW9uL3RyYW5zbGF0aW9uX2xhbmd1YWdl",
            "LnByb3RvGixkb2N1bWVudF90cmFuc2xhdGlvbi9jb21tb24vcXVvdGFfaW5m",
            "by5wcm90byJAChJUZXJtYmFzZUFjY2Vzc0RhdGESEwoLdGVybWJhc2VfaWQY",
            "ASABKAwSFQoNZGljdGlvbmFyeV9pZBgCIAEoBSKCAQoIVGVybWJhc2USFgoM",
            "cmF3X3Rlcm1iYXNlGAEgASgJSAASUgoSYWNjZXNzX3RvX3Rlcm1iYXNlGAIg",
            "ASgLMjQuZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRpb24udjIuVGVybWJh",
            "c2VBY2Nlc3NEYXRhSABCCgoIdGVybWJhc2UiKwoQRG9jdW1lbnRJZEFuZEtl",
            "eRIKCgJpZBgBIAEoDBILCgNrZXkYAiABKAwi1AEKGEFkZERvY3VtZW50UmVx",
            "dWVzdEhlYWRlchJNCg1kb2N1bWVudF90eXBlGAEgASgOMjIuZGVlcGwucGIu",
            "ZG9jdW1lbnRfdHJhbnNsYXRpb24uY29tbW9uLkRvY3VtZW50VHlwZUICGAES",
            "EQoJZGF0YV9zaXplGAIgASgDEhwKFGV4cGxpY2l0X3BkZl9jb25zZW50GAMg",
            "ASgIEjgKEmRvY3VtZW50X2V4dGVuc2lvbhgEIAEoCzIcLmdvb2dsZS5wcm90",
            "b2J1Zi5TdHJpbmdWYWx1ZSKMAQoXQWRkRG9jdW1lbnRSZXF1ZXN0Q2h1bmsS",
            "UgoMaGVhZGVyX2NodW5rGAEgASgLMjouZGVlcGwucGIuZG9jdW1lbnRfdHJh",
            "bnNsYXRpb24udjIuQWRkRG9jdW1lbnRSZXF1ZXN0SGVhZGVySAASFAoKZGF0",
            "YV9jaHVuaxgCIAEoDEgAQgcKBWNodW5rIl0KE0FkZERvY3VtZW50UmVzcG9u",
            "c2USRgoKaWRfYW5kX2tleRgBIAEoCzIyLmRlZXBsLnBiLmRvY3VtZW50X3Ry",
            "YW5zbGF0aW9uLnYyLkRvY3VtZW50SWRBbmRLZXkiuAUKGFRyYW5zbGF0ZURv",
            "Y3VtZW50UmVxdWVzdBJGCgppZF9hbmRfa2V5GAEgASgLMjIuZGVlcGwucGIu",
            "ZG9jdW1lbnRfdHJhbnNsYXRpb24udjIuRG9jdW1lbnRJZEFuZEtleRJSCg9z",
            "b3VyY2VfbGFuZ3VhZ2UYAiABKA4yOS5kZWVwbC5wYi5kb2N1bWVudF90cmFu",
            "c2xhdGlvbi5jb21tb24uVHJhbnNsYXRpb25MYW5ndWFnZRJSCg90YXJnZXRf",
            "bGFuZ3VhZ2UYAyABKA4yOS5kZWVwbC5wYi5kb2N1bWVudF90cmFuc2xhdGlv",
            "bi5jb21tb24uVHJhbnNsYXRpb25MYW5ndWFnZRJCCglmb3JtYWxpdHkYBCAB",
            "KA4yLy5kZWVwbC5wYi5kb2N1bWVudF90cmFuc2xhdGlvbi5jb21tb24uRm9y",
            "bWFsaXR5EjwKCHRlcm1iYXNlGAUgASgLMiouZGVlcGwucGIuZG9jdW1lbnRf",
            "dHJhbnNsYXRpb24udjIuVGVybWJhc2USUwoTaW5wdXRfZG9jdW1lbnRfdHlw",
            "ZRgGIAEoDjIyLmRlZXBsLnBiLmRvY3VtZW50X3RyYW5zbGF0aW9uLmNvbW1v",
            "bi5Eb2N1bWVudFR5cGVCAhgBElQKFG91dHB1dF9kb2N1bWVudF90eXBlGAcg",
            "ASgOMjIuZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRpb24uY29tbW9uLkRv",
            "Y3VtZW50VHlwZUICGAESPgoYaW5wdXRfZG9jdW1lbnRfZXh0ZW5zaW9uGAgg",
            "ASgLMhwuZ29vZ2xlLnByb3RvYnVmLlN0cmluZ1ZhbHVlEj8KGW91dHB1dF9k",
            "b2N1bWVudF9leHRlbnNpb24YCSABKAsyHC5nb29nbGUucHJvdG9idWYuU3Ry",
            "aW5nVmFsdWUiGwoZVHJhbnNsYXRlRG9jdW1lbnRSZXNwb25zZSJvChhVbmZp",
            "bmlzaGVkQW5hbHlzaXNTdGF0dXMSUwoLc3RhdHVzX2NvZGUYASABKA4yPi5k",
            "ZWVwbC5wYi5kb2N1bWVudF90cmFuc2xhdGlvbi52Mi5VbmZpbmlzaGVkQW5h",
            "bHlzaXNTdGF0dXNDb2RlIqwBChhTdWNjZXNzZnVsQW5hbHlzaXNTdGF0dXMS",
            "VAoRZGV0ZWN0ZWRfbGFuZ3VhZ2UYASABKA4yOS5kZWVwbC5wYi5kb2N1bWVu",
            "dF90cmFuc2xhdGlvbi5jb21tb24uVHJhbnNsYXRpb25MYW5ndWFnZRI6ChZk",
            "ZXRlY3Rpb25faXNfY29uZmlkZW50GAIgASgLMhouZ29vZ2xlLnByb3RvYnVm",
            "LkJvb2xWYWx1ZSKjAQobVW5maW5pc2hlZFRyYW5zbGF0aW9uU3RhdHVzElYK",
            "C3N0YXR1c19jb2RlGAEgASgOMkEuZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNs",
            "YXRpb24udjIuVW5maW5pc2hlZFRyYW5zbGF0aW9uU3RhdHVzQ29kZRIsCiRl",
            "c3RpbWF0ZWRfcmVtYWluaW5nX2R1cmF0aW9uX3NlY29uZHMYAiABKAUiOgob",
            "U3VjY2Vzc2Z1bFRyYW5zbGF0aW9uU3RhdHVzEhsKE2JpbGxhYmxlX2NoYXJh",
            "Y3RlcnMYASABKAMiGwoZQ2FuY2VsZWRUcmFuc2xhdGlvblN0YXR1cyK6AQoX",
            "RmFpbGVkVHJhbnNsYXRpb25TdGF0dXMSSgoKZXJyb3JfY29kZRgBIAEoDjI2",
            "LmRlZXBsLnBiLmRvY3VtZW50X3RyYW5zbGF0aW9uLnYyLlRyYW5zbGF0aW9u",
            "RXJyb3JDb2RlEhUKDWVycm9yX21lc3NhZ2UYAiABKAkSHwoXbG9jYWxpemVk",
            "X2Vycm9yX21lc3NhZ2UYAyABKAkSGwoTZGV0YWlsZWRfZXJyb3JfY29kZRgE",
            "IAEoCSL1BAoRVHJhbnNsYXRpb25TdGF0dXMSYAoadW5maW5pc2hlZF9hbmFs",
            "eXNpc19zdGF0dXMYASABKAsyOi5kZWVwbC5wYi5kb2N1bWVudF90cmFuc2xh",
            "dGlvbi52Mi5VbmZpbmlzaGVkQW5hbHlzaXNTdGF0dXNIABJgChpzdWNjZXNz",
            "ZnVsX2FuYWx5c2lzX3N0YXR1cxgCIAEoCzI6LmRlZXBsLnBiLmRvY3VtZW50",
            "X3RyYW5zbGF0aW9uLnYyLlN1Y2Nlc3NmdWxBbmFseXNpc1N0YXR1c0gAEmYK",
            "HXVuZmluaXNoZWRfdHJhbnNsYXRpb25fc3RhdHVzGAMgASgLMj0uZGVlcGwu",
            "cGIuZG9jdW1lbnRfdHJhbnNsYXRpb24udjIuVW5maW5pc2hlZFRyYW5zbGF0",
            "aW9uU3RhdHVzSAASZgodc3VjY2Vzc2Z1bF90cmFuc2xhdGlvbl9zdGF0dXMY",
            "BCABKAsyPS5kZWVwbC5wYi5kb2N1bWVudF90cmFuc2xhdGlvbi52Mi5TdWNj",
            "ZXNzZnVsVHJhbnNsYXRpb25TdGF0dXNIABJeChlmYWlsZWRfdHJhbnNsYXRp",
            "b25fc3RhdHVzGAUgASgLMjkuZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRp",
            "b24udjIuRmFpbGVkVHJhbnNsYXRpb25TdGF0dXNIABJiChtjYW5jZWxlZF90",
            "cmFuc2xhdGlvbl9zdGF0dXMYBiABKAsyOy5kZWVwbC5wYi5kb2N1bWVudF90",
            "cmFuc2xhdGlvbi52Mi5DYW5jZWxlZFRyYW5zbGF0aW9uU3RhdHVzSABCCAoG",
            "c3RhdHVzImkKFklkQW5kVHJhbnNsYXRpb25TdGF0dXMSCgoCaWQYASABKAwS",
            "QwoGc3RhdHVzGAIgASgLMjMuZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRp",
            "b24udjIuVHJhbnNsYXRpb25TdGF0dXMicgodR2V0VHJhbnNsYXRpb25TdGF0",
            "dXNlc1JlcXVlc3QSUQoVZG9jdW1lbnRfaWRzX2FuZF9rZXlzGAEgAygLMjIu",
            "ZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRpb24udjIuRG9jdW1lbnRJZEFu",
            "ZEtleSJ0Ch5HZXRUcmFuc2xhdGlvblN0YXR1c2VzUmVzcG9uc2USUgoQaWRz",
            "X2FuZF9zdGF0dXNlcxgBIAMoCzI4LmRlZXBsLnBiLmRvY3VtZW50X3RyYW5z",
            "bGF0aW9uLnYyLklkQW5kVHJhbnNsYXRpb25TdGF0dXMijgIKJ1JlY2VpdmVU",
            "cmFuc2xhdGVkRG9jdW1lbnRSZXNwb25zZUhlYWRlchIRCglkYXRhX3NpemUY",
            "ASABKAMSSQoNZG9jdW1lbnRfdHlwZRgCIAEoDjIyLmRlZXBsLnBiLmRvY3Vt",
            "ZW50X3RyYW5zbGF0aW9uLmNvbW1vbi5Eb2N1bWVudFR5cGUSSwoIbGFuZ3Vh",
            "Z2UYAyABKA4yOS5kZWVwbC5wYi5kb2N1bWVudF90cmFuc2xhdGlvbi5jb21t",
            "b24uVHJhbnNsYXRpb25MYW5ndWFnZRI4ChJkb2N1bWVudF9leHRlbnNpb24Y",
            "BCABKAsyHC5nb29nbGUucHJvdG9idWYuU3RyaW5nVmFsdWUiqgEKJlJlY2Vp",
            "dmVUcmFuc2xhdGVkRG9jdW1lbnRSZXNwb25zZUNodW5rEmEKDGhlYWRlcl9j",
            "aHVuaxgBIAEoCzJJLmRlZXBsLnBiLmRvY3VtZW50X3RyYW5zbGF0aW9uLnYy",
            "LlJlY2VpdmVUcmFuc2xhdGVkRG9jdW1lbnRSZXNwb25zZUhlYWRlckgAEhQK",
            "CmRhdGFfY2h1bmsYAiABKAxIAEIHCgVjaHVuayIbChlDYW5jZWxUcmFuc2xh",
            "dGlvblJlc3BvbnNlKqoBChxVbmZpbmlzaGVkQW5hbHlzaXNTdGF0dXNDb2Rl",
            "Ei8KK1VORklOSVNIRURfQU5BTFlTSVNfU1RBVFVTX0NPREVfVU5TUEVDSUZJ",
            "RUQQABIqCiZVTkZJTklTSEVEX0FOQUxZU0lTX1NUQVRVU19DT0RFX1FVRVVF",
            "RBABEi0KKVVORklOSVNIRURfQU5BTFlTSVNfU1RBVFVTX0NPREVfQU5BTFla",
            "SU5HEAIquAEKH1VuZmluaXNoZWRUcmFuc2xhdGlvblN0YXR1c0NvZGUSMgou",
            "VU5GSU5JU0hFRF9UUkFOU0xBVElPTl9TVEFUVVNfQ09ERV9VTlNQRUNJRklF",
            "RBAAEi0KKVVORklOSVNIRURfVFJBTlNMQVRJT05fU1RBVFVTX0NPREVfUVVF",
            "VUVEEAESMgouVU5GSU5JU0hFRF9UUkFOU0xBVElPTl9TVEFUVVNfQ09ERV9U",
            "UkFOU0xBVElORxACKvMIChRUcmFuc2xhdGlvbkVycm9yQ29kZRImCiJUUkFO",
            "U0xBVElPTl9FUlJPUl9DT0RFX1VOU1BFQ0lGSUVEEAASKQolVFJBTlNMQVRJ",
            "T05fRVJST1JfQ09ERV9JTlRFUk5BTF9FUlJPUhABEi0KKVRSQU5TTEFUSU9O",
            "X0VSUk9SX0NPREVfRE9DVU1FTlRfTk9UX0ZPVU5EEAISKgomVFJBTlNMQVRJ",
            "T05fRVJST1JfQ09ERV9MQU5HVUFHRVNfRVFVQUwQAxIxCi1UUkFOU0xBVElP",
            "Tl9FUlJPUl9DT0RFX0xBTkdVQUdFX05PVF9TVVBQT1JURUQQBBIqCiZUUkFO",
            "U0xBVElPTl9FUlJPUl9DT0RFX1RPT19NQU5ZX0VSUk9SUxAFEi0KKVRSQU5T",
            "TEFUSU9OX0VSUk9SX0NPREVfR0xPU1NBUllfTk9UX0ZPVU5EEAYSNQoxVFJB",
            "TlNMQVRJT05fRVJST1JfQ09ERV9DT05WRVJTSU9OX0ZST01fUERGX0ZBSUxF",
            "RBAHEjMKL1RSQU5TTEFUSU9OX0VSUk9SX0NPREVfQ09OVkVSU0lPTl9UT19Q",
            "REZfRkFJTEVEEAgSRgpCVFJBTlNMQVRJT05fRVJST1JfQ09ERV9SRVFVRVNU",
            "X0FORF9HTE9TU0FSWV9MQU5HVUFHRV9QQUlSX01JU01BVENIEAkSKAokVFJB",
            "TlNMQVRJT05fRVJST1JfQ09ERV9QREZfRU5DUllQVEVEEAoSKwonVFJBTlNM",
            "QVRJT05fRVJST1JfQ09ERV9DT05TVFJBSU5UX0VSUk9SEAsSNAowVFJBTlNM",
            "QVRJT05fRVJST1JfQ09ERV9JTlRFUk5BTF9DT05TVFJBSU5UX0VSUk9SEAwS",
            "LgoqVFJBTlNMQVRJT05fRVJST1JfQ09ERV9UT09fTUFOWV9DSEFSQUNURVJT",
            "EA0SLgoqVFJBTlNMQVRJT05fRVJST1JfQ09ERV9UT09fTEFSR0VfUEFSQUdS",
            "QVBIEA4SLQopVFJBTlNMQVRJT05fRVJST1JfQ09ERV9SRVNPVVJDRV9FWEhB",
            "VVNURUQQDxI4CjRUUkFOU0xBVElPTl9FUlJPUl9DT0RFX1VOU1VQUE9SVEVE",
            "X0VOQ09ESU5HX0RFVEVDVEVEEBASMgouVFJBTlNMQVRJT05fRVJST1JfQ09E",
            "RV9GQUlMRURfVE9fT1BFTl9ET0NVTUVOVBAREj4KOlRSQU5TTEFUSU9OX0VS",
            "Uk9SX0NPREVfUERGX0VYQ0VFRFNfTUFYSU1VTV9BTU9VTlRfT0ZfUEFHRVMQ",
            "EhI6CjZUUkFOU0xBVElPTl9FUlJPUl9DT0RFX1NFUlZJQ0VfVEVNUE9SQVJJ",
            "TFlfVU5BVkFJTEFCTEUQExIsCihUUkFOU0xBVElPTl9FUlJPUl9DT0RFX0RF",
            "QURMSU5FX0VYQ0VFREVEEBQSNwozVFJBTlNMQVRJT05fRVJST1JfQ09ERV9V",
            "TlNVUFBPUlRFRF9ET0NVTUVOVF9WRVJTSU9OEBUyiggKGkRvY3VtZW50VHJh",
            "bnNsYXRpb25TZXJ2aWNlEocBCgxHZXRRdW90YUluZm8SOS5kZWVwbC5wYi5k",
            "b2N1bWVudF90cmFuc2xhdGlvbi5jb21tb24uR2V0UXVvdGFJbmZvUmVxdWVz",
            "dBo6LmRlZXBsLnBiLmRvY3VtZW50X3RyYW5zbGF0aW9uLmNvbW1vbi5HZXRR",
            "dW90YUluZm9SZXNwb25zZSIAEoMBCgtBZGREb2N1bWVudBI5LmRlZXBsLnBi",
            "LmRvY3VtZW50X3RyYW5zbGF0aW9uLnYyLkFkZERvY3VtZW50UmVxdWVzdENo",
            "dW5rGjUuZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRpb24udjIuQWRkRG9j",
            "dW1lbnRSZXNwb25zZSIAKAESjgEKEVRyYW5zbGF0ZURvY3VtZW50EjouZGVl",
            "cGwucGIuZG9jdW1lbnRfdHJhbnNsYXRpb24udjIuVHJhbnNsYXRlRG9jdW1l",
            "bnRSZXF1ZXN0GjsuZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRpb24udjIu",
            "VHJhbnNsYXRlRG9jdW1lbnRSZXNwb25zZSIAEoEBChRHZXRUcmFuc2xhdGlv",
            "blN0YXR1cxIyLmRlZXBsLnBiLmRvY3VtZW50X3RyYW5zbGF0aW9uLnYyLkRv",
            "Y3VtZW50SWRBbmRLZXkaMy5kZWVwbC5wYi5kb2N1bWVudF90cmFuc2xhdGlv",
            "bi52Mi5UcmFuc2xhdGlvblN0YXR1cyIAEp0BChZHZXRUcmFuc2xhdGlvblN0",
            "YXR1c2VzEj8uZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRpb24udjIuR2V0",
            "VHJhbnNsYXRpb25TdGF0dXNlc1JlcXVlc3QaQC5kZWVwbC5wYi5kb2N1bWVu",
            "dF90cmFuc2xhdGlvbi52Mi5HZXRUcmFuc2xhdGlvblN0YXR1c2VzUmVzcG9u",
            "c2UiABKdAQoZUmVjZWl2ZVRyYW5zbGF0ZWREb2N1bWVudBIyLmRlZXBsLnBi",
            "LmRvY3VtZW50X3RyYW5zbGF0aW9uLnYyLkRvY3VtZW50SWRBbmRLZXkaSC5k",
            "ZWVwbC5wYi5kb2N1bWVudF90cmFuc2xhdGlvbi52Mi5SZWNlaXZlVHJhbnNs",
            "YXRlZERvY3VtZW50UmVzcG9uc2VDaHVuayIAMAEShgEKEUNhbmNlbFRyYW5z",
            "bGF0aW9uEjIuZGVlcGwucGIuZG9jdW1lbnRfdHJhbnNsYXRpb24udjIuRG9j",
            "dW1lbnRJZEFuZEtleRo7LmRlZXBsLnBiLmRvY3VtZW50X3RyYW5zbGF0aW9u",
            "LnYyLkNhbmNlbFRyYW5zbGF0aW9uUmVzcG9uc2UiAEIlqgIfRGVlcEwuUEIu",
            "RG9jdW1lbnRUcmFuc2xhdGlvbi5WMroCAGIGcHJvdG8z"));
      // FromGeneratedCode pairs entries by position, so every array here must follow the order of
      // the serialized descriptor. The enum array matches the file's enums in order, and the
      // message list matches its messages in order. Inside each entry, the property names match
      // that message's fields, and the oneof names match its oneofs. For example, Termbase's
      // single oneof "Termbase" covers RawTermbase and AccessToTermbase, and TranslationStatus's
      // oneof "Status" covers all six status fields. Entries with a null name array, such as
      // TranslateDocumentResponse, describe messages with no fields. The null after the enum array
      // means the file declares no extensions, and the trailing nulls mean no nested enums or
      // types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.WrappersReflection.Descriptor, global::DeepL.PB.DocumentTranslation.Common.DocumentTypeReflection.Descriptor, global::DeepL.PB.DocumentTranslation.Common.FormalityReflection.Descriptor, global::DeepL.PB.DocumentTranslation.Common.TranslationLanguageReflection.Descriptor, global::DeepL.PB.DocumentTranslation.Common.QuotaInfoReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::DeepL.PB.DocumentTranslation.V2.UnfinishedAnalysisStatusCode), typeof(global::DeepL.PB.DocumentTranslation.V2.UnfinishedTranslationStatusCode), typeof(global::DeepL.PB.DocumentTranslation.V2.TranslationErrorCode), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.TermbaseAccessData), global::DeepL.PB.DocumentTranslation.V2.TermbaseAccessData.Parser, new[]{ "TermbaseId", "DictionaryId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.Termbase), global::DeepL.PB.DocumentTranslation.V2.Termbase.Parser, new[]{ "RawTermbase", "AccessToTermbase" }, new[]{ "Termbase" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.DocumentIdAndKey), global::DeepL.PB.DocumentTranslation.V2.DocumentIdAndKey.Parser, new[]{ "Id", "Key" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.AddDocumentRequestHeader), global::DeepL.PB.DocumentTranslation.V2.AddDocumentRequestHeader.Parser, new[]{ "DocumentType", "DataSize", "ExplicitPdfConsent", "DocumentExtension" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.AddDocumentRequestChunk), global::DeepL.PB.DocumentTranslation.V2.AddDocumentRequestChunk.Parser, new[]{ "HeaderChunk", "DataChunk" }, new[]{ "Chunk" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.AddDocumentResponse), global::DeepL.PB.DocumentTranslation.V2.AddDocumentResponse.Parser, new[]{ "IdAndKey" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.TranslateDocumentRequest), global::DeepL.PB.DocumentTranslation.V2.TranslateDocumentRequest.Parser, new[]{ "IdAndKey", "SourceLanguage", "TargetLanguage", "Formality", "Termbase", "InputDocumentType", "OutputDocumentType", "InputDocumentExtension", "OutputDocumentExtension" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.TranslateDocumentResponse), global::DeepL.PB.DocumentTranslation.V2.TranslateDocumentResponse.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.UnfinishedAnalysisStatus), global::DeepL.PB.DocumentTranslation.V2.UnfinishedAnalysisStatus.Parser, new[]{ "StatusCode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.SuccessfulAnalysisStatus), global::DeepL.PB.DocumentTranslation.V2.SuccessfulAnalysisStatus.Parser, new[]{ "DetectedLanguage", "DetectionIsConfident" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.UnfinishedTranslationStatus), global::DeepL.PB.DocumentTranslation.V2.UnfinishedTranslationStatus.Parser, new[]{ "StatusCode", "EstimatedRemainingDurationSeconds" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.SuccessfulTranslationStatus), global::DeepL.PB.DocumentTranslation.V2.SuccessfulTranslationStatus.Parser, new[]{ "BillableCharacters" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.CanceledTranslationStatus), global::DeepL.PB.DocumentTranslation.V2.CanceledTranslationStatus.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.FailedTranslationStatus), global::DeepL.PB.DocumentTranslation.V2.FailedTranslationStatus.Parser, new[]{ "ErrorCode", "ErrorMessage", "LocalizedErrorMessage", "DetailedErrorCode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.TranslationStatus), global::DeepL.PB.DocumentTranslation.V2.TranslationStatus.Parser, new[]{ "UnfinishedAnalysisStatus", "SuccessfulAnalysisStatus", "UnfinishedTranslationStatus", "SuccessfulTranslationStatus", "FailedTranslationStatus", "CanceledTranslationStatus" }, new[]{ "Status" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.IdAndTranslationStatus), global::DeepL.PB.DocumentTranslation.V2.IdAndTranslationStatus.Parser, new[]{ "Id", "Status" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.GetTranslationStatusesRequest), global::DeepL.PB.DocumentTranslation.V2.GetTranslationStatusesRequest.Parser, new[]{ "DocumentIdsAndKeys" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.GetTranslationStatusesResponse), global::DeepL.PB.DocumentTranslation.V2.GetTranslationStatusesResponse.Parser, new[]{ "IdsAndStatuses" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.ReceiveTranslatedDocumentResponseHeader), global::DeepL.PB.DocumentTranslation.V2.ReceiveTranslatedDocumentResponseHeader.Parser, new[]{ "DataSize", "DocumentType", "Language", "DocumentExtension" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.ReceiveTranslatedDocumentResponseChunk), global::DeepL.PB.DocumentTranslation.V2.ReceiveTranslatedDocumentResponseChunk.Parser, new[]{ "HeaderChunk", "DataChunk" }, new[]{ "Chunk" }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DeepL.PB.DocumentTranslation.V2.CancelTranslationResponse), global::DeepL.PB.DocumentTranslation.V2.CancelTranslationResponse.Parser, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
