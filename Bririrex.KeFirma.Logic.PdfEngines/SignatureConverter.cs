/*
 * Converts between a Signature and the JSON stored with an embedded signature. Serialize copies
 * the signature's id, name, draft flag, description and timestamps into a private record, sets the
 * embedding time to the current UTC time, and adds optional string metadata. TryDeserialize reads
 * that record back into a new Signature and returns its metadata alongside it.
 */
using Bririrex.KeFirma.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Bririrex.KeFirma.Logic.PdfEngines
{
    class SignatureConverter
    {
        public static string Serialize(Signature signature, Dictionary<string, string> metadata = null) =>
        JsonConvert.SerializeObject(new EmbeddedSignatureInfo
        {
            Id = signature.Id,
            Name = signature.Name,
            IsDraft = signature.IsDraft,
            Description = signature.Description,
            CreatedAtUtc = signature.CreatedAtUtc,
            EmbeddedAtUtc = DateTime.UtcNow,
            SignedAtUtc = signature.SignedAtUtc,
            Metadata = metadata
        });

        /// <summary>
        /// Any exception, including one from malformed JSON, is caught and gives default: a null
        /// signature and null metadata. EmbeddedAtUtc is read but is not passed on to the
        /// Signature.
        /// </summary>
        public static (Signature signature, Dictionary<string, string> metadata) TryDeserialize(string data)
        {
            try
            {
                var info = JsonConvert.DeserializeObject<EmbeddedSignatureInfo>(data);
                return (new Signature(info.Id, info.IsDraft, info.CreatedAtUtc, info.SignedAtUtc)
                {
                    Name = info.Name,
                    Description = info.Description
                }, info.Metadata);
            }
            catch
            {
                return default;
            }
        }

        /// <summary>
        /// Shape of the JSON; Newtonsoft uses these property names as the keys.
        /// </summary>
        private class EmbeddedSignatureInfo
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public bool IsDraft { get; set; }
            public DateTime CreatedAtUtc { get; set; }
            public DateTime EmbeddedAtUtc { get; set; }
            public DateTime? SignedAtUtc { get; set; }
            public Dictionary<string, string> Metadata { get; set; }
        }
    }
}
