/*
 * Holds one ldp_pr_it_per row, keyed by CodEstabel, ItCodigo and Periodo together, with three
 * decimal unit values. The key is needed by every statement: Localizar and the duplicate check in
 * Validar build it into SQL text, while Incluir, Modificar and Excluir pass it as parameters.
 * Localizar fills DsPrItPer and the properties, and Modificar is refused until that has found a
 * row. IncluiDados reads the key and values from a 68-character fixed-width record and deletes,
 * updates or inserts to match. Errors collect in the shared Erros list, and each public method
 * signals failure by returning false.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;

namespace Tabelas {
	public class PrItPer {
		#region Declaracoes de variaveis
		string Sql = "";
		/// <summary>
		/// The single DbAcesso every query and update goes through; its Erros list is checked after
		/// each call.
		/// </summary>
		private DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Replaced by each Localizar; until the first one it has no tables, which Validar reports
		/// as Localizar not having run.
		/// </summary>
		DataSet DsPrItPer = new DataSet();
		ArrayList Erros = new ArrayList();
		Funcoes Funcoes = new Funcoes();
		#endregion

		#region Métodos
		/// <summary>
		/// Inserts only after Validar("add") finds no row with the same three-part key; the three
		/// decimal values go in as parameters.
		/// </summary>
		public bool Incluir(string Banco) {
			this.Erros.Clear();
			if (!Validar("add",Banco))
				return false;

			Sql = "INSERT INTO ldp_pr_it_per (CodEstabel,ItCodigo,Periodo,ValUnitMatM,ValUnitMobM,ValUnitGgfM) " +
					"     VALUES               (@CodEstabel,@ItCodigo,@Periodo,@ValUnitMatM,@ValUnitMobM,@ValUnitGgfM) ";
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@ItCodigo",ItCodigo);
			dbAcess.addParam("@Periodo",Periodo);
			dbAcess.addParam("@ValUnitMatM",ValUnitMatM);
			dbAcess.addParam("@ValUnitMobM",ValUnitMobM);
			dbAcess.addParam("@ValUnitGgfM",ValUnitGgfM);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("PrItPer.Incluir: "+dbAcess.Erros[0].ToString());
				return false;
			} else
				return true;
		}

		/// <summary>
		/// The three key columns form the WHERE, and only the three decimal values are updated; the
		/// key itself is never changed by this statement.
		/// </summary>
		public bool Modificar(string Banco) {
			Erros.Clear();
			if (!Validar("mod",Banco))
				return false;

			Sql = "UPDATE ldp_pr_it_per SET ValUnitMatM=@ValUnitMatM,ValUnitMobM=@ValUnitMobM,ValUnitGgfM=@ValUnitGgfM " +
					" WHERE CodEstabel=@CodEstabel AND ItCodigo=@ItCodigo AND Periodo=@Periodo ";
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@ItCodigo",ItCodigo);
			dbAcess.addParam("@Periodo",Periodo);
			dbAcess.addParam("@ValUnitMatM",ValUnitMatM);
			dbAcess.addParam("@ValUnitMobM",ValUnitMobM);
			dbAcess.addParam("@ValUnitGgfM",ValUnitGgfM);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("PrItPer.Modificar: "+dbAcess.Erros[0].ToString());
				return false;
			}
			else 
				return true;
		}

		/// <summary>
		/// Deletes the row matching all three key parts, with no prior check that it exists.
		/// </summary>
		public bool Excluir(string Banco) {
			Erros.Clear();
			if (!Validar("del",Banco))
				return false;

			Sql = " DELETE FROM ldp_pr_it_per " +
					" WHERE CodEstabel=@CodEstabel AND ItCodigo=@ItCodigo AND Periodo=@Periodo ";
			dbAcess.addParam("@CodEstabel",CodEstabel);
			dbAcess.addParam("@ItCodigo",ItCodigo);
			dbAcess.addParam("@Periodo",Periodo);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("PrItPer.Excluir: "+dbAcess.Erros[0].ToString());
				return false;
			}
			else 
				return true;
		}

		/// <summary>
		/// Only "mod" and "add" are checked; every other Status returns true.
		/// </summary>
		private bool Validar(string Status,string Banco) {
			Erros.Clear();

			DataSet ds;
			
			//valida atualizar
			if (Status == "mod") {
				if (DsPrItPer.Tables.Count == 0) {
					Erros.Add("PrItPer.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}

				// Localizar ran but found no row for this key.
				if (DsPrItPer.Tables[0].Rows.Count == 0) {
					Erros.Add("PrItPer.Validar: PrItPer nao encontrado");
					return false;
				}
			}

			//valida incluir
			if (Status == "add") {

				//cria dataset para validar a inclusao 
				ds = new DataSet();

				//faz a consulta passando o objeto como parametro
				Sql = "SELECT CodEstabel FROM ldp_pr_it_per " +
						" WHERE CodEstabel='"+TextoSql(CodEstabel)+"' " +
						"    AND ItCodigo='"+TextoSql(ItCodigo)+"' " +
						"    AND Periodo='"+Funcoes.getDataSql(Periodo)+"' ";
				ds = dbAcess.execSql(Sql,Banco);

				//verifica se tem erro
				if (dbAcess.Erros.Count > 0) {
					// Every DbAcesso error is kept here, not just the first.
					Erros.AddRange(dbAcess.Erros);
					return false;
				}

				//verifica se encontrou algum registro
				if (ds.Tables[0].Rows.Count > 0) {
					Erros.Add("PrItPer.Validar: PrItPer ja cadastrado");
					return false;
				}
			}

			return true;
		}

		public bool Localizar(string Banco) {
			//limpa o dataset
			DsPrItPer.Clear();
			Erros.Clear();

			//cria a sql
			Sql = "SELECT * FROM ldp_pr_it_per " +
						" WHERE CodEstabel='"+TextoSql(CodEstabel)+"' " +
						"    AND ItCodigo='"+TextoSql(ItCodigo)+"' " +
						"    AND Periodo='"+Funcoes.getDataSql(Periodo)+"' ";

			//retorna os dados
			DsPrItPer = dbAcess.execSql(Sql,Banco);

			//verifica se retornou erros
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("PrItPer.Localizar: "+dbAcess.Erros[0].ToString());
				return false;
			}

			//carrega os atributos da classe com os valores do dataset
			if (!CarregaAtributos())
				return false;

			return true;
		}

		/// <summary>
		/// Dados layout: characters 0–2 CodEstabel, 3–18 ItCodigo, 19–28 Periodo, then three
		/// 13-character decimals at 29, 42 and 55, for 68 characters in all. Operacao "D" deletes
		/// by key; any other value updates when Localizar finds the row and inserts otherwise.
		/// </summary>
		public bool IncluiDados(DataRow drDados,string Banco) {
			bool Update = false;
			// A short line or a bad date in the key fields is added to Erro.
			try
			{
				CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,3));
				ItCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3,16));
				Periodo = Funcoes.convData(drDados["Dados"].ToString().Substring(19,10));
			}
			catch (Exception erro)
			{
				// Erro and Erros are the same list, so earlier messages are discarded here.
				Erro.Clear();
				Erro.Add("Ext-PrItPer.IncluiDados: "+erro.Message.ToString());
				return false;
			}
			if (drDados["Operacao"].ToString() == "D") {
				if (!Excluir(Banco))
					return false;
				else
					return true;
			} else {
				// A record of, say, 40 characters passes the key step and reaches this lookup,
				// then fails at the first decimal, so the lookup runs even though nothing is
				// written. Any false here, whether no row or a query error, leads to Incluir.
				if (Localizar(Banco)) {
					Update = true;
				}

				try {
					// These replace the values Localizar loaded, so the database ends up with the
					// record's amounts.
					ValUnitMatM = Funcoes.getDec(drDados["Dados"].ToString().Substring(29,13));
					ValUnitMobM = Funcoes.getDec(drDados["Dados"].ToString().Substring(42,13));
					ValUnitGgfM = Funcoes.getDec(drDados["Dados"].ToString().Substring(55,13));
				} catch (Exception erro) {
					// Erro is not cleared first, so a not-found message from Localizar remains
					// ahead of this one.
					Erro.Add("Ext-PrItPer.IncluiDados: "+erro.Message.ToString());
					return false;
				}

				// Update is true only after Localizar loaded the row, which is also what
				// Validar("mod") requires.
				if (!Update) {
					if (!Incluir(Banco))
						return false;
				} else {
					if (!Modificar(Banco))
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
		/// O'BRIEN becomes O''BRIEN; null is returned unchanged.
		/// </summary>
		private string TextoSql(string valor) {
			if (valor == null)
				return valor;
			return valor.Replace("'","''");
		}
		#endregion

		#region Atributos

		private string _CodEstabel = "";

		public string CodEstabel {
			get { return _CodEstabel; }
			set { _CodEstabel = value; }
		}

		private string _ItCodigo = "";

		public string ItCodigo {
			get { return _ItCodigo; }
			set { _ItCodigo = value; }
		}

		/// <summary>
		/// No initializer, so it stays DateTime.MinValue until set.
		/// </summary>
		private DateTime _Periodo;

		public DateTime Periodo {
			get { return _Periodo; }
			set { _Periodo = value; }
		}

		private decimal _ValUnitMatM = 0;

		public decimal ValUnitMatM {
			get { return _ValUnitMatM; }
			set { _ValUnitMatM = value; }
		}

		private decimal _ValUnitMobM = 0;

		public decimal ValUnitMobM {
			get { return _ValUnitMobM; }
			set { _ValUnitMobM = value; }
		}

		private decimal _ValUnitGgfM = 0;

		public decimal ValUnitGgfM {
			get { return _ValUnitGgfM; }
			set { _ValUnitGgfM = value; }
		}

		/// <summary>
        /// Erro/Retorno
        /// </summary>
		public ArrayList Erro {
			// Exposes the internal list itself; a new list assigned here is the one later calls
			// clear and fill.
			get { return Erros; }
			set { Erros = value; }
		}

		#endregion

		#region Metodos gerados automaticamente

		/// <summary>
		/// Private Member for PrItPer CarregaAtributos
		/// </summary>
		private bool CarregaAtributos() {
			// No tables and no rows give the same message, both meaning nothing was found to load.
			if (DsPrItPer.Tables.Count == 0) {
				Erros.Add("PrItPer.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			if (DsPrItPer.Tables[0].Rows.Count == 0) {
				Erros.Add("PrItPer.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			//preenche os atributos da classe com o retorno do dataset
			try {
				// Only row 0 is copied, so the stored key values replace those used in the query;
				// a failed conversion stops the copy partway.
				CodEstabel = Funcoes.getString(DsPrItPer.Tables[0].Rows[0]["CodEstabel"]);
				ItCodigo = Funcoes.getString(DsPrItPer.Tables[0].Rows[0]["ItCodigo"]);
				Periodo = Funcoes.convData(DsPrItPer.Tables[0].Rows[0]["Periodo"]);
				ValUnitMatM = Funcoes.getDec(DsPrItPer.Tables[0].Rows[0]["ValUnitMatM"]);
				ValUnitMobM = Funcoes.getDec(DsPrItPer.Tables[0].Rows[0]["ValUnitMobM"]);
				ValUnitGgfM = Funcoes.getDec(DsPrItPer.Tables[0].Rows[0]["ValUnitGgfM"]);
			} catch (Exception erro) {
				Erros.Add("PrItPer.CarregaAtributos: "+erro.Message);
				return false;
			}

			return true;
		}

		#endregion
	}
}
