/*
 * Imports one CustoGerencial cost, replaces it with an A line and deletes it, reading it back each
 * time by establishment, item and start date.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class CustoGerencialTests
  {
    // A line in the layout that CustoGerencial.IncluiDados reads.
    static string Linha(string Custo)
    {
      // The key fields are fixed: a three-character establishment, a six-character item and a
      // ten-character date. The cost is left-padded with zeros to ten characters, so "12.50"
      // becomes "0000012.50".
      return "3CG" + "3IT001" + "01/03/2026" + Custo.PadLeft(10, '0');
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      CustoGerencial Custo = new CustoGerencial();
      Assert.True(Custo.IncluiDados(Teste.Linha("I", Linha("12.50")), Teste.Banco), Custo.Erro.Count > 0 ? Custo.Erro[0].ToString() : "");

      CustoGerencial Lido = new CustoGerencial { CodEstabel = "3CG", ItCodigo = "3IT001", DtValidadeIni = new DateTime(2026, 3, 1) };
      Assert.True(Lido.Localizar(Teste.Banco));
      // The zero-padded "0000012.50" reads back as the number 12.5.
      Assert.Equal(("3CG", "3IT001", new DateTime(2026, 3, 1), 12.5m), (Lido.CodEstabel, Lido.ItCodigo, Lido.DtValidadeIni, Lido.Custo));

      Assert.True(Custo.IncluiDados(Teste.Linha("A", Linha("99.75")), Teste.Banco), Custo.Erro.Count > 0 ? Custo.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(99.75m, Lido.Custo);

      Assert.True(Custo.IncluiDados(Teste.Linha("D", Linha("0")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_custo_gerencial WHERE CodEstabel='3CG'").Rows);
    }
  }
}
