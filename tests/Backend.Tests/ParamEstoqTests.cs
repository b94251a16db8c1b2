/*
 * Checks ParamEstoq's import of a parameter record keyed by SeqParamCE through insert, update and
 * delete. The period field stays text while the two day fields load as DateTime values.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ParamEstoqTests
  {
    // A line in the layout that ParamEstoq.IncluiDados reads (SeqParamCE 70001).
    static string Linha(string UltPerFech, string UltFechDia, string ContabAte)
    {
      // A five-digit key is followed by a 7-character month/year text and two ten-character
      // day/month/year dates, for 32 characters.
      return "70001" + UltPerFech.PadRight(7) + UltFechDia + ContabAte;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      ParamEstoq Param = new ParamEstoq();
      Assert.True(Param.IncluiDados(Teste.Linha("I", Linha("03/2026", "31/03/2026", "28/02/2026")), Teste.Banco), Param.Erro.Count > 0 ? Param.Erro[0].ToString() : "");

      ParamEstoq Lido = new ParamEstoq { SeqParamCE = 70001 };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal(("03/2026", new DateTime(2026, 3, 31), new DateTime(2026, 2, 28)), (Lido.UltPerFech, Lido.UltFechDia, Lido.ContabAte));

      Assert.True(Param.IncluiDados(Teste.Linha("A", Linha("04/2026", "30/04/2026", "31/03/2026")), Teste.Banco), Param.Erro.Count > 0 ? Param.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("04/2026", new DateTime(2026, 4, 30), new DateTime(2026, 3, 31)), (Lido.UltPerFech, Lido.UltFechDia, Lido.ContabAte));

      // D gets only the five-digit key and still removes the row.
      Assert.True(Param.IncluiDados(Teste.Linha("D", "70001"), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_param_estoq WHERE SeqParamCE=70001").Rows);
    }
  }
}
