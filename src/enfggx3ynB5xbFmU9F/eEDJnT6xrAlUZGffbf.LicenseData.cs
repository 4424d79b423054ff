/*
 * Builds two formatted identifier strings, loads RSA key members from XML-style text and checks
 * PKCS#1 signatures with them, reads and writes whole files, and keeps a set of typed values that
 * LicenseData encrypts and decrypts. BuildProductGuid runs BuildMachineGuid first, and each fills
 * its own static field step by step before returning it. The Names class supplies the keys that
 * tag each stored value, so LicenseData.Save and LicenseData.Load must agree on them. Save writes
 * key, separator, value pairs, encrypts the UTF-16 bytes in CBC mode and Base64-encodes them, and
 * Load reverses those steps with the same key and IV.
 */
using System;
using System.Security.Cryptography;
using System.IO;
namespace
	enfggx3ynB5xbFmU9F
{
	partial class eEDJnT6xrAlUZGffbf
   {
//-----------------------------------------
    internal static string BuildProductGuid ()
    {
// Only the side effect on egBbz19m70 remains from this call; the string it returns is discarded
// here.
BuildMachineGuid
           ();
// The product string starts from a fixed string fetched by index from eS7tS8GM4 rather than from
// eJBbgtLvIy, and that seed is the only difference from BuildMachineGuid's steps.
ed3bWB5SWP
    =
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21784
        );

    // A non-empty eNVbJTEr7y is put in front of the seed; when it is empty the seed passes on
    // unchanged.
    if
				(
        eNVbJTEr7y
        .
				Length
			  > 0)
			  {
      ed3bWB5SWP
    =
        eNVbJTEr7y

        + ed3bWB5SWP;
    }

    // eEhb7BqAJw's output must be at least eight characters long: Encoding.Unicode gives two bytes
    // per character and the loop below reads 16 bytes, so a shorter string throws
    // IndexOutOfRangeException.
    ed3bWB5SWP
    =
eEhb7BqAJw
           (
        ed3bWB5SWP
    );

    byte[ ]
				bytes
			   =
   System.
				Text.
				Encoding
    .
			 Unicode.
    GetBytes
       (
        ed3bWB5SWP
        );

    // The field is reset and reused as the accumulator for the formatted bytes.
    ed3bWB5SWP
    =
        "";

    // Every byte is formatted with the same format string (index 21776) and appended in order, so
    // the result length is the sum of the 16 formatted widths.
    for (int i = 0; i < 16; i++)
    {
        ed3bWB5SWP
    += bytes [i]
				.
				ToString
       (
        eCWcf2YQx4W78qU84W
      .  
      etHPOCsowaidXHdSp8
        .
				eS7tS8GM4
				(21776
        ));
    }

    // The formatted bytes are wrapped between the strings at indices 21868 and 21874.
    ed3bWB5SWP
    =
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21868
    )

        + ed3bWB5SWP
        + eCWcf2YQx4W78qU84W.
          etHPOCsowaidXHdSp8
          .
          eS7tS8GM4
		    (
        21874);

    // Four copies of the string at index 8150 go in at 9, 14, 19 and 24. Each Insert works on the
    // string left by the one before, so the positions count earlier insertions; reordering these
    // calls or changing the prefix length moves every later separator, and a string shorter than a
    // position throws ArgumentOutOfRangeException.
    ed3bWB5SWP
    =
        ed3bWB5SWP
        .
        Insert
			(
        9,
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        8150
        ));

    ed3bWB5SWP
    =
        ed3bWB5SWP
        .
        Insert
			(
        14,
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        8150
        ));

    ed3bWB5SWP
    =
        ed3bWB5SWP
        .
        Insert
			(
        19,
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        8150
        ));

    ed3bWB5SWP
    =
        ed3bWB5SWP
        .
        Insert
			(
        24,
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        8150
        ));

    return
        ed3bWB5SWP;
  }
//-----------------------------------------
    internal static string BuildMachineGuid ()
    {
    egBbz19m70
    =
        "";

    try
    {
    // eJBbgtLvIy is called with all six flags set; any exception it throws is swallowed and the
    // build goes on from an empty string, so this method does not fail there but then depends only
    // on the fixed strings and eNVbJTEr7y.
    egBbz19m70
    =
eJBbgtLvIy
           (
        true,
        true,
        true,
        true,
        true,
        true
    );
    }
    catch
    {
    egBbz19m70
    =
        "";
    }

    // The string at index 21880 is always appended, so the text passed on is never empty even when
    // eJBbgtLvIy failed.
    egBbz19m70
    +=
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
        (
        21880
    );
            
    // From here on the steps match BuildProductGuid exactly: optional eNVbJTEr7y prefix,
    // eEhb7BqAJw, the first 16 UTF-16 bytes formatted, wrapping and separator inserts; a change to
    // the format in one method must be made in both.
    if
				(
        eNVbJTEr7y
        .
				Length
			  > 0)
			  {
      egBbz19m70
    =
        eNVbJTEr7y

        + egBbz19m70;
    }

    egBbz19m70
    =
eEhb7BqAJw
           (
        egBbz19m70
    );

    byte[ ]
				bytes
			   =
   System.
				Text.
				Encoding
    .
			 Unicode.
    GetBytes
       (
        egBbz19m70
        );

    egBbz19m70
    =
        "";

    // Only bytes 0 to 15, that is the first eight characters, influence the output; anything
    // eEhb7BqAJw returns past them is ignored.
    for (int i = 0; i < 16; i++)
    {
        egBbz19m70
    += bytes [i]
				.
				ToString
       (
        eCWcf2YQx4W78qU84W
      .  
      etHPOCsowaidXHdSp8
        .
				eS7tS8GM4
				(21776
        ));
    }

    egBbz19m70
    =
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21868
    )

        + egBbz19m70
        + eCWcf2YQx4W78qU84W.
          etHPOCsowaidXHdSp8
          .
          eS7tS8GM4
		    (
        21874);

    egBbz19m70
    =
        egBbz19m70
        .
        Insert
			(
        9,
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        8150
        ));

    egBbz19m70
    =
        egBbz19m70
        .
        Insert
			(
        14,
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        8150
        ));

    egBbz19m70
    =
        egBbz19m70
        .
        Insert
			(
        19,
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        8150
        ));

    egBbz19m70
    =
        egBbz19m70
        .
        Insert
			(
        24,
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        8150
        ));

    return
        egBbz19m70;
  }
//-----------------------------------------
    internal static uint CheckCode
				(
        string
				code,
        string
				name,
        string
				key
				)
    {
    return
        0;
    }
//-----------------------------------------
    internal static string CreateCode (string
				name,
        string key)
    {

        return
            "";
    }
//-----------------------------------------
			internal static RSA CreateRsaFromXml
				(
        string
				xml
				)
    {
    // PersistKeyInCsp is turned off so the imported key is not kept in a key container once the
    // object is released.
    RSA
				rsa
				   =
   new
					RSACryptoServiceProvider
       (
        0
        );

    ((RSACryptoServiceProvider)rsa)
        .
        PersistKeyInCsp
    =
        false;

    RSAParameters
				parameters
				;
      // Each member stays null unless its element is found, so text carrying only the public
      // members yields a public-only key when imported.
      parameters
    =
   new
				RSAParameters
    ();

    // All eight blocks use the same rule: if the start marker occurs, the value is the text from
    // the end of its first occurrence up to the last occurrence of the matching end marker,
    // Base64-decoded. Example: start marker at 10 with length 9 and end marker last seen at 30
    // gives Substring(19, 11).
    if 
				(
        xml
        .
				IndexOf
			   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21964
        )
    )
        >= 0)
      {
      // If the start marker is present but its end marker is not, LastIndexOf gives -1, the length
      // turns negative and Substring throws ArgumentOutOfRangeException; bad Base64 throws
      // FormatException. Nothing here catches them, so they reach the caller.
      parameters
        .
          Modulus

    =
        Convert
        .
        FromBase64String
		    (
        xml
        .
          Substring
				  (
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21964
        )
      )
        +
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21964
        ).Length,
        xml
        .
          LastIndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21986
        )
      )
        -
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21964
        )
      )
        -
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        21964
        ).Length));
    }

    // Exponent uses its own pair of markers, indices 22010 and 22034, in the same pattern.
    if 
				(xml
        .
				IndexOf
			   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
         22010
        )
    )
        >= 0)
      {
      parameters
        .
          Exponent

    =
        Convert
        .
        FromBase64String
		    (
        xml
        .
          Substring
				  (
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
         22010
        )
      )
        +
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22010
        ).Length,
        xml
        .
          LastIndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
  22034
        )
      )
        -
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22010
        )
      )
        -
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22010
        ).Length));
    }

    if 
				(xml
        .
				IndexOf
			   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22060
        )
    )
        >= 0)
      {
      parameters
        .P

    =
        Convert
        .
        FromBase64String
		    (
        xml
        .
          Substring
				  (
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22060
        )
      )
        +
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22060
        ).Length,
        xml
        .
          LastIndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22070
        )
      )
        -
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22060
        )
      )
        -
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22060
        ).Length));
    }

    if 
				(xml
        .
				IndexOf
			   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22082
        )
    )
        >= 0)
      {
      parameters
        .Q

    =
        Convert
        .
        FromBase64String
		    (
        xml
        .
          Substring
				  (
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22082
        )
      )
        +
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22082
        ).Length,
        xml
        .
          LastIndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22092
        )
      )
        -
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22082
        )
      )
        -
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22082
        ).Length));
    }

    if 
				(xml
        .
				IndexOf
			   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22104
        )
    )
        >= 0)
      {
      parameters
        .DP

    =
        Convert
        .
        FromBase64String
		    (
        xml
        .
          Substring
				  (
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22104
        )
      )
        +
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22104
        ).Length,
        xml
        .
          LastIndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22116
        )
      )
        -
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22104
        )
      )
        -
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22104
        ).Length));
    }

    if 
				(xml
        .
				IndexOf
			   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22130
        )
    )
        >= 0)
      {
      parameters
        .DQ

    =
        Convert
        .
        FromBase64String
		    (
        xml
        .
          Substring
				  (
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22130
        )
      )
        +
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22130
        ).Length,
        xml
        .
          LastIndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22142
        )
      )
        -
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22130
        )
      )
        -
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22130
        ).Length));
    }

    if 
				(xml
        .
				IndexOf
			   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22156
        )
    )
        >= 0)
      {
      parameters
        .
          InverseQ

    =
        Convert
        .
        FromBase64String
		    (
        xml
        .
          Substring
				  (
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22156
        )
      )
        +
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22156
        ).Length,
        xml
        .
          LastIndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
         22180
        )
      )
        -
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22156
        )
      )
        -
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22156
        ).Length));
    }

    if 
				(xml
        .
				IndexOf
			   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22206
        )
    )
        >= 0)
      {
      // D is read last, but the order of these blocks does not matter, since all members are
      // imported together below.
      parameters
        .D

    =
        Convert
        .
        FromBase64String
		    (
        xml
        .
          Substring
				  (
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22206
        )
      )
        +
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22206
        ).Length,
        xml
        .
          LastIndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22216
        )
      )
        -
        xml
        .
          IndexOf
          (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        22206
        )
      )
        -
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
 22206
        ).Length));
    }

    // ImportParameters applies every collected member at once; members that do not form a
    // consistent RSA key make it throw.
    rsa
        .
        ImportParameters
        (
        parameters
        );

    return
        rsa;
  }
//-----------------------------------------
			internal static bool VerifySignature
				(
        RSA
				rsa,
        byte[
				]
				data,
				byte[]
					signature
				)
    {
    try
    {
    // The hash is chosen by name (string 22228) and the same name is given to the deformatter
    // below; both must name the same algorithm. An unknown name makes Create return null, and the
    // resulting exception ends in the outer catch.
    HashAlgorithm
				hash
				   =
   HashAlgorithm
        .
        Create
        (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
        (
        22228
        ));

    hash
        .
        Initialize
        (
        );

    byte[
				]
				digest
			   =
        hash
        .
        ComputeHash
        (
        data);

    // RSAPKCS1SignatureDeformatter checks a PKCS#1 v1.5 signature over the digest rather than the
    // raw data, which is why data is hashed first.
    RSAPKCS1SignatureDeformatter
				deformatter
				=
   new
				RSAPKCS1SignatureDeformatter
       (
        rsa);

    deformatter
        .
        SetHashAlgorithm
        (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
        (
        22228
        ));

    bool
				valid
        =
        deformatter
        .
        VerifySignature
      (
        digest,
        signature);

    // The key is cleared after use on every path, so the RSA object passed in cannot be used again
    // once this method returns; a caller needing it twice must build it again with
    // CreateRsaFromXml. The cast throws for other RSA types, and that is swallowed.
    try
    {
      ((RSACryptoServiceProvider)rsa)
        .
        Clear
        (
        );
    }
    catch
    {
    }

    return
        valid;
    }
    catch
    {
    // Any failure, from an unknown hash name to a malformed signature, is reported as false rather
    // than thrown.
    try
    {
      ((RSACryptoServiceProvider)rsa)
        .
        Clear
        (
        );
    }
    catch
    {
    }

    return
        false;
    }
  }
//-----------------------------------------
			internal static byte[
					]
				ReadFileBytes
				(
        string
				path
				)
    {
      // The file is opened read-only with FileShare.Read, so other readers may open it at the same
      // time while writers are refused until the stream closes.
      byte[]
				data;
      using
		    (
        FileStream
				stream
				   =
   new
				FileStream
		    (
        path,
        FileMode
        .
        Open,
        FileAccess
        .
        Read,
        FileShare
        .
        Read
				))
      {
    int
				offset
			   =
      0;

    long
				length
			   =
        stream
        .Length;

    // The length is narrowed to int, so the whole file must fit in one array of at most
    // int.MaxValue bytes.
    int
				remaining
			   =
  (int)length;

    data
    =
   new
				byte[
					remaining
				];

    // Stream.Read may return fewer bytes than asked, so reading repeats, moving offset forward and
    // shrinking remaining by each count until the array is full. Example: a 10-byte file read as 6
    // then 4 ends with offset 10 and remaining 0.
    while
				(
        remaining
    >
        0)
      {
    int
				read
			   =
        stream
        .Read
		    (
        data,
        offset,
        remaining
    );

    offset
    +=
        read;

    remaining
    -=
        read;
      }
      }

    return
        data;
  }
//-----------------------------------------
  public static void WriteFileBytes (string
				path,
      byte[
					]
				data
			  )
    {
      using
		    (
        FileStream
				stream
				   =
  new
				FileStream
		    (
        path,
        FileMode
        .
        Create,
        FileAccess
        .
        Write,
        FileShare
        .
        Read
				))
      {
      // FileMode.Create makes a new file or truncates an existing one, so the file ends up holding
      // exactly data; a null array fails at data.Length after the file has already been created or
      // emptied.
      stream
        .Write
		    (
        data,
        0,
        data
        .
 Length
      );
      }
  }
//-----------------------------------------
  private uint Mrq = 1;

		public eEDJnT6xrAlUZGffbf
		()
    {
    }

    internal static bool AlwaysTrue1 ()
    {
        return
            true;
    }

    internal static bool AlwaysFalse1 ()
    {
        return
            false;
    }

    internal static bool AlwaysTrue2 ()
    {
        return
            true;
    }

    internal static bool AlwaysFalse2 ()
    {
        return
            false;
    }

    internal static bool AlwaysTrue3 ()
    {
        return
            true;
    }

    internal static bool AlwaysFalse3 ()
    {
        return
            false;
    }

    /// <summary>
    /// Holds strings set once by the static constructor from eS7tS8GM4 by index. The Key fields tag
    /// values in LicenseData's stored text; they must stay distinct, because Load's else-if chain
    /// takes the first key that matches, and must not contain the '|' that Load splits on.
    /// </summary>
    internal class Names
    {
    internal static string Text01
					;
    internal static string Text02
					;
    internal static string Text03
					;
    internal static string Text04
					;
    internal static string Text05
					;
    internal static string Text06
					;
    internal static string Text07
					;
    internal static string Text08
					;
    internal static string Text09
					;
    internal static string Text10
					;
    internal static string Text11
					;
    internal static string Text12
					;
    internal static string Text13
					;
    internal static string Text14
					;
    internal static string Text15
					;
    internal static string Text16
					;
    internal static string Text17
					;
    internal static string Text18
					;
    internal static string Text19
					;
    internal static string Text20
					;
    internal static string Text21
					;
    internal static string Text22
					;
    internal static string Text23
					;
    internal static string Text24
					;
    internal static string Text25
					;
    internal static string Text26
					;
    internal static string KeyNumber1
					;
    internal static string KeyNumber2
					;
    internal static string KeyNumber3
					;
    internal static string KeyNumber4
					;
    internal static string KeyBigNumber
					;
    internal static string KeyDate1
					;
    internal static string KeyDate2
					;
    internal static string KeyText
					;
    internal static string KeyDate3
					;
    internal static string KeyFlag
					;
    internal static string Text27
					;
    internal static string Text28
					;

	public Names()
    {eC7UMYxffwgYWLHCJH.edVKxZeMKiqSgyh97v.SLV0fFIsptsZtjvFft17();}

    /// <summary>
    /// Runs before the first access to any field. Changing a Key index changes the key stored text
    /// is matched against, and values saved under the old key are then skipped by Load without
    /// error.
    /// </summary>
    static Names()
	{eC7UMYxffwgYWLHCJH.edVKxZeMKiqSgyh97v.SLV0fFIsptsZtjvFft17();Text01 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22238);
Text02 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22284);
Text03 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22300);
Text04 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22350);
Text05 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22390);
Text06 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22428);
Text07 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22460);
Text08 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22498);
Text09 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22540);
Text10 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22582);
Text11 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22620);
Text12 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22658);
Text13 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22704);
Text14 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22738);
Text15 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22800);
Text16 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22832);
Text17 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22858);
Text18 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22888);
Text19 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22912);
Text20 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22950);
Text21 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(22982);
Text22 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23024);
Text23 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23060);
Text24 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23098);
Text25 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23132);
Text26 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23168);
KeyNumber1 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23196);
KeyNumber2 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23202);
KeyNumber3 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23208);
KeyNumber4 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23214);
KeyBigNumber = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23220);
KeyDate1 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23226);
KeyDate2 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(9572);
KeyText = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23232);
KeyDate3 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23238);
KeyFlag = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(5156);
Text27 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23244);
Text28 = eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.eS7tS8GM4(23252);}
    }

    /// <summary>
    /// Holds typed values with defaults set in the constructor; Save turns them into an encrypted
    /// Base64 string and Load fills them back from one. The private buffer holds the text Save
    /// builds through AppendKey and AppendValue, and afterwards the Base64 result.
    /// </summary>
    internal class LicenseData
    {
    internal System
					.
					DateTime
					Date1
			  ;
    internal System
					.
					DateTime
					Date2
			  ;
    internal System
					.
					DateTime
					Date3
			  ;
    internal int Number1
			  ;
    internal int Number2
			  ;
    internal int Number3
			  ;
    internal ulong
					BigNumber
		   ;
    internal int Number4
			  ;
    internal 
					string
					Text
			    	;
    internal bool Flag
			  ;

    private string
				buffer
			   ;

				public LicenseData
				()
    {eC7UMYxffwgYWLHCJH.edVKxZeMKiqSgyh97v.SLV0fFIsptsZtjvFft17();
Date1 = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
Date2 = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
Date3 = new System.DateTime(1700, 1, 1);
// Number1, Number2, Number4 and BigNumber stay 0. Any key missing from loaded text leaves these
// defaults in place, because Load only assigns fields whose key it finds.
Number3 = 1;
Text = "";
Flag = true;

buffer = "";}

    internal bool Load
		    (
        string encoded,
        byte[] key,
        byte[] iv
		    )
    {
      // Decryption runs outside the try block, so bad Base64, a wrong key or IV, or bad padding
      // throws to the caller instead of returning false.
      byte[]
				cipherBytes
			   =
  Convert
      .
 FromBase64String
		    (
        encoded
		    );

      // euSXeFQwG supplies the algorithm; it is set to CBC here and in Save, and Load needs the
      // same key and IV that Save used.
      SymmetricAlgorithm
				algorithm
			   =
  eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.euSXeFQwG();

    algorithm
    .
        Mode

    =
        CipherMode
        .
        CBC;

      ICryptoTransform
				decryptor
				=
   algorithm
       .
 CreateDecryptor
		    (
        key,
        iv
		    );

    MemoryStream
				memory
    =   
  new
				MemoryStream
       (
    );

      CryptoStream
				crypto
				=
   new
				CryptoStream
		    (
        memory,
        decryptor,
        CryptoStreamMode
        .
        Write
		    );

    crypto
    .
        Write
		    (
        cipherBytes,
        0,
        cipherBytes
        .
        Length
		    );

    // FlushFinalBlock must come before ToArray: it decrypts the last block and strips padding, and
    // without it the tail of the plain text would be missing.
    crypto
    .
        FlushFinalBlock
        (
        );

    byte[
				]
				plainBytes
			   =
  memory
        .
        ToArray
        (
        );

    // The final block is already flushed, so closing crypto after memory writes nothing more.
    memory
    .
        Close
        (
        );

    crypto
    .
        Close
        (
        );

    // The plain bytes are read as UTF-16, matching Encoding.Unicode in Save.
    encoded
    =
   System
        .
        Text
        .
        Encoding
        .
        Unicode
        .
        GetString
		    (
        plainBytes,
        0,
        plainBytes.Length);

    try
    {
      // The text is a flat list of key and value items; pair i sits at 2i and 2i+1. Length / 2
      // rounds down, so with 5 parts only pairs 0 and 1 are read and parts[4] is dropped.
      string[
					]
				parts
			   =
    encoded
        .
        Split
		    (
        new char[] { '|' }
		    ) ;
    for
				(
        int
				i
			   =
      0;

    i
    <
        parts
        .
        Length
    / 
      2;

    i
    ++)
      {
    // Keys are compared with ==, an exact ordinal match; a key not in the chain is skipped, and a
    // repeated key overwrites the earlier value, so its last occurrence wins.
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyNumber1)
      {
    Number1
    =
ParseInt
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyNumber2)
      {
    Number2
    =
ParseInt
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyNumber3)
      {
    Number3
    =
ParseInt
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyNumber4)
      {
    Number4
    =
ParseInt
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyBigNumber)
      {
    BigNumber
    =
ParseULong
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyDate1)
      {
    Date1
    =
ParseDate
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyDate2)
      {
    Date2
    =
ParseDate
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyDate3)
      {
    Date3
    =
ParseDate
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyFlag)
      {
    Flag
    =
ParseBool
		    (
        parts
        [i
    * 
        2 + 1
    ]);
      }
    else
    if 
				(
        parts
        [
        i
    * 
        2
				]
				==eEDJnT6xrAlUZGffbf.Names.KeyText)
      {
    // Text is taken as is, so a '|' inside it would shift every later pair.
    Text
    =
        parts
        [i
    * 
        2 + 1
    ];
      }
      }
    }
    catch
    {
    // A parse error returns false, but fields set from pairs before the failing one keep their new
    // values, so the object can be left partly loaded.
    return
        false;
    }

    return
        true;
  }
//-----------------------------------------
			internal bool ParseBool
				(
        string
				text
				)
    {
    // Only an exact, case-sensitive match with string 5134, the same one AppendValue writes for
    // true, gives true; null or any other text gives false.
    if 
				(
        text
        ==
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        5134
    )
		    )
    {
      return
        true;
    }
    else
    {
      return
        false;
    }
  }
//-----------------------------------------
			internal int ParseInt
				(
        string
				text
				)
    {
    // Convert.ToInt32 uses the current culture, returns 0 for null and throws FormatException or
    // OverflowException for bad text; Load turns those into a false result.
    return
        System
        .
  		Convert
        .
        ToInt32
		    (
        text
		    );
  }
//-----------------------------------------
			internal ulong
					ParseULong
		   (
        string
				text
				)
    {
    // Works as ParseInt but into ulong, so a leading minus sign throws OverflowException.
    return
        System
        .
  		Convert
        .
        ToUInt64
		    (
        text
		    );
  }
//-----------------------------------------
			internal System
					.
					DateTime
					ParseDate
			    (
        string
				text
				)
    {
      // Reads fixed positions: characters 0 to 3 are the year, 4 to 5 the month and 6 to 7 the
      // day, and anything after index 7 is ignored. Text shorter than eight characters throws
      // ArgumentOutOfRangeException, and an impossible month or day makes the DateTime constructor
      // throw.
      string
				year
			   =
  text
        .
        Substring
        (
        0,
        4
        );

      string
				month
				   =
   text
        .
        Substring
        (
        4,
        2
        );

      string
				day
				   =
   text
        .
        Substring
        (
        6,
        2
        );

    return
        new
				DateTime
		    (
    System
        .
  		Convert
        .
        ToInt32
           (
        year
        ),
    System
        .
  		Convert
        .
        ToInt32
           (
        month
        ),
    System
        .
  		Convert
        .
        ToInt32
           (
        day
        )
		    );
  }
//-----------------------------------------
			internal string Save
				(
				byte[]
				key,
				byte[]
				iv
				)
    {
    // buffer is reset so each call starts a new text; the fields are written in a fixed order,
    // though Load matches by key and does not depend on that order.
    buffer
    =
        "";

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyNumber1
        );

    AppendValue
				(
        Number1
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyNumber2
        );

    AppendValue
				(
        Number2
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyNumber3
        );

    AppendValue
				(
        Number3
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyNumber4
        );

    AppendValue
				(
        Number4
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyBigNumber
        );

    AppendValue
				(
        BigNumber
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyDate1
        );

    AppendValue
				(
        Date1
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyDate2
        );

    AppendValue
				(
        Date2
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyDate3
        );

    AppendValue
				(
        Date3
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyFlag
        );

    AppendValue
				(
        Flag
        );

    AppendKey
				(
        eEDJnT6xrAlUZGffbf.Names.KeyText
        );

    AppendValue
				(
        Text
        );

      // The text is encoded as UTF-16 so Load's Encoding.Unicode decode returns it unchanged.
      byte[
					]
				plainBytes
				   =
       System
        .
        Text
		    .
		    Encoding
		    .
		    Unicode
		    .
 GetBytes
		    (
        buffer
		    );

      SymmetricAlgorithm
				algorithm
				   =
  eCWcf2YQx4W78qU84W.etHPOCsowaidXHdSp8.euSXeFQwG();

    algorithm
    .
        Mode

    =
        CipherMode
        .
        CBC;

      ICryptoTransform
				encryptor
				   =
  algorithm
        .
        CreateEncryptor
		    (
        key,
        iv
		    );

    MemoryStream
				memory
			   =
   new
				MemoryStream
       (
    );

      CryptoStream
				crypto
				   =
    new
				CryptoStream
		    (
        memory,
        encryptor,
        CryptoStreamMode
        .
        Write
		    );

    crypto
    .
        Write
		    (
        plainBytes,
        0,
        plainBytes.Length
		    );

    // FlushFinalBlock adds padding and writes the last block; calling ToArray before it would lose
    // the end of the cipher text.
    crypto
    .
        FlushFinalBlock
        (
        );

    byte[
				]
				cipherBytes
				=
    memory
        .
        ToArray
        (
        );

    memory
    .
        Close
        (
        );

    crypto
    .
        Close
        (
        );

    // buffer now holds the Base64 result in place of the plain text, so the plain key and value
    // text is not kept after Save returns.
    buffer
    =
        Convert
        .
        ToBase64String
		    (
        cipherBytes);

    return
        buffer;
  }
//-----------------------------------------
			internal void AppendKey
				(
        string
				key
				)
    {
    // The separator (string 18422) goes before a key only when buffer already holds text, so the
    // first key starts the string with no leading separator. With AppendValue always putting one
    // before its value, the result alternates key and value; Load splits on '|', so the two line
    // up only when that separator is '|'.
    if 
				(
        buffer
        .
				Length
			   >
        0
		    )
    {
      buffer
        +=
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        18422
        );
    }

    buffer
    +=
        key;
  }
//-----------------------------------------
			internal void AppendValue
				(
        object
				value
				)
    {
    // Always opens with the separator, then writes the value chosen by its runtime type.
    buffer
    +=
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        18422
    )
		    ;

    if 
				(
        value
        is int
				)
      {
    buffer
    +=
        ((int)value)
				.
				ToString
		    (
		    );
      }
    else
    if 
				(
        value
        is System
        .
		    DateTime
				)
      {
    // Year, month and day are each formatted separately (strings 23258 and 23266) and joined with
    // no gap; ParseDate reads them back at fixed offsets 0, 4 and 6, so these formats must give
    // exactly four, two and two digits.
    buffer
    =
        buffer
        +
        ((System
        .
		    DateTime
				)value)
				.
				Year
		    .
		    ToString
				   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        23258
        ))
        +
        ((System
        .
		    DateTime
				)value)
				.
				Month
		    .
		    ToString
				   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        23266
        ))
        +
        ((System
        .
		    DateTime
				)value)
				.
				Day
		    .
		    ToString
				   (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        23266
        ));
      }
    else
    if 
				(
        value
        is ulong
				)
      {
    buffer
    +=
        ((ulong)value)
				.
				ToString
		    (
		    );
      }
    else
    if 
				(
        value
        is string
				)
      {
    buffer
    +=
        value
				.
				ToString
		    (
		    );
      }
    else
    if 
				(
        value
        is bool
				)
      {
    if 
				(
        (bool)value
    )
			    {
      // True writes string 5134, which ParseBool matches; false writes string 9940, which
      // ParseBool treats as false like any other text.
      buffer
        +=
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        5134
        );
     }
    else
    {
      buffer
        +=
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        9940
        );
    }
      }
    else
    {
      // Any other type, and null, which matches none of the is checks, throws; Save passes only
      // the five supported types.
      throw
        new
        Exception
        (
eCWcf2YQx4W78qU84W.
        etHPOCsowaidXHdSp8
      .
        eS7tS8GM4
	       (
        23274
        ));
    }
  }
 }

  }
}
