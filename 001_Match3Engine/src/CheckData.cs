/*
 * Plain data shapes for a server check response: Facebook payments with their product items,
 * request and gift counts, a timestamp and match-3 tournament entries. The lowercase public fields
 * are exempted from the naming checks.
 */
using System.Collections.Generic;
using M3Tournaments;

[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
public class CheckData {
	public List<FBPaymentDTO>                  payments;
	public int                                 requests;
	public int                                 gifts;
	public long                                ts;
	public List<M3Tournaments.M3TournamentDTO> m3Tournaments;
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
public class FBPaymentDTO {
	public string                       status;
	public string                       id;
	public int                          test;
	public List<FBPaymentItemDTO>       items;
}

[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
public class FBPaymentItemDTO {
	public string product;
	public int    quantity;
}
