/*
 * Puts SubConta through insert, update and delete import lines, reading the row back by its code
 * after each step. A Pesquisa on the code then confirms that the update replaced the description
 * instead of adding a second row.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class SubContaTests
  {
    // A line in the layout that SubConta.IncluiDados reads: code 0-7, description 8-39.
    static string Linha(string Codigo, string Descricao)
    {
      // The code is padded to 8 characters and the description to 32, giving a 40-character line;
      // the read-back expects the description without its padding.
      return Codigo.PadRight(8) + Descricao.PadRight(32);
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      SubConta Sub = new SubConta();
      Assert.True(Sub.IncluiDados(Teste.Linha("I", Linha("8SC001", "Despesas de viagem")), Teste.Banco), Sub.Erro.Count > 0 ? Sub.Erro[0].ToString() : "");

      SubConta Lida = new SubConta { ScCodigo = "8SC001" };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("8SC001", "Despesas de viagem"), (Lida.ScCodigo, Lida.Descricao));

      Assert.True(Sub.IncluiDados(Teste.Linha("A", Linha("8SC001", "Despesas com frete")), Teste.Banco), Sub.Erro.Count > 0 ? Sub.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal("Despesas com frete", Lida.Descricao);
      // Exactly one row for the code after the update shows that A rewrote the existing row.
      Assert.Single(Lida.Pesquisa("8SC001", Teste.Banco).Tables[0].Rows);

      Assert.True(Sub.IncluiDados(Teste.Linha("D", Linha("8SC001", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_sub_conta WHERE ScCodigo='8SC001'").Rows);
    }
  }
}
