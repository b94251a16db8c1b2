/*
 * Imports one DocumEst under a four-part key and changes its date, value, establishment and PO
 * with an A line. It then calls Modificar on a located object before deleting with a D line. Chave
 * builds a fresh object that holds only the key, so each read-back starts with the other fields at
 * their defaults.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class DocumEstTests
  {
    // A line in the layout that DocumEst.IncluiDados reads.
    static string Linha(string Data, string TotValor, string CodEstabel, string PO)
    {
      // The series is padded to 5, the number to 16 and the operation to 6, with a nine-digit
      // emitter between them. Next come a ten-character date, a fixed "S", the value zero-padded
      // to 12, the establishment padded to 3, a fixed "N" and the PO padded to 12. "1500.25"
      // becomes "000001500.25".
      return "3S".PadRight(5) + "3000001".PadRight(16) + "300000001" + "3.102".PadRight(6) + Data + "S"
        + TotValor.PadLeft(12, '0') + CodEstabel.PadRight(3) + "N" + PO.PadRight(12);
    }

    static DocumEst Chave()
    {
      return new DocumEst { SerieDocto = "3S", NroDocto = "3000001", CodEmitente = 300000001, NatOperacao = "3.102" };
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      DocumEst Docum = new DocumEst();
      Assert.True(Docum.IncluiDados(Teste.Linha("I", Linha("10/03/2026", "1500.25", "3DE", "PO-3001")), Teste.Banco), Docum.Erro.Count > 0 ? Docum.Erro[0].ToString() : "");

      DocumEst Lido = Chave();
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("3S", "3000001", 300000001, "3.102", new DateTime(2026, 3, 10), "S"), (Lido.SerieDocto, Lido.NroDocto, Lido.CodEmitente, Lido.NatOperacao, Lido.DtTrans, Lido.CeAtual));
      Assert.Equal((1500.25m, "3DE", "N", "PO-3001"), (Lido.TotValor, Lido.CodEstabel, Lido.Troca, Lido.PO));

      Assert.True(Docum.IncluiDados(Teste.Linha("A", Linha("20/04/2026", "99.5", "3DF", "PO-3002")), Teste.Banco), Docum.Erro.Count > 0 ? Docum.Erro[0].ToString() : "");
      Lido = Chave();
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((new DateTime(2026, 4, 20), 99.5m, "3DF", "PO-3002"), (Lido.DtTrans, Lido.TotValor, Lido.CodEstabel, Lido.PO));

      // Localizar then Modificar by a caller keeps the stored CodEstabel.
      Lido.PO = "PO-3003";
      Assert.True(Lido.Modificar(Teste.Banco));
      // Teste.Consulta reads the column straight from the table, so this check does not go through
      // Localizar.
      Assert.Equal("3DF", Teste.Consulta("SELECT CodEstabel FROM ldp_docum_est WHERE NroDocto='3000001'").Rows[0]["CodEstabel"]);

      Assert.True(Docum.IncluiDados(Teste.Linha("D", Linha("01/01/2026", "0", "", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_docum_est WHERE NroDocto='3000001'").Rows);
    }
  }
}
