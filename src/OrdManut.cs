/*
 * Keeps one ldp_ord_manut row, keyed by NrOrdProdu, in the NrOrdProdu, CtDesp and ScDesp
 * properties, and writes it through DbAcesso to the database named by Banco. Localizar reads the
 * row by key into DsOrdManut and copies it into the properties. Modificar depends on that, because
 * Validar refuses an update until DsOrdManut holds a found row. Incluir looks for an existing key
 * before inserting, while Excluir deletes by key without looking. IncluiDados drives all of this
 * from one fixed-width text record, and every failure returns false with prefixed messages left in
 * Erros, exposed as Erro.
 */
using System;
using System.Data;
using System.Collections;
using dba;
using Util;

namespace Tabelas {
	public class OrdManut {
		#region Declaracoes de variaveis
		string Sql = "";
		/// <summary>
		/// One instance serves every method, so each query and update of this object goes through
		/// it, and its Erros list is read right after each call.
		/// </summary>
		private DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Starts with no tables, which is how Validar tells that Localizar has never run;
		/// Localizar replaces it with the query result.
		/// </summary>
		DataSet DsOrdManut = new DataSet();
		/// <summary>
		/// Cleared at the start of Incluir, Modificar, Excluir, Localizar and Validar, so it
		/// normally holds only the messages of the latest call.
		/// </summary>
		ArrayList Erros = new ArrayList();
		Funcoes Funcoes = new Funcoes();
		#endregion

		#region Métodos
		/// <summary>
		/// The duplicate-key check runs first, and the insert is sent only when no row with this
		/// NrOrdProdu exists; only the first DbAcesso error is reported.
		/// </summary>
		public bool Incluir(string Banco) {
			this.Erros.Clear();
			if (!Validar("add",Banco))
				return false;

			Sql = "INSERT INTO ldp_ord_manut (NrOrdProdu,CtDesp,ScDesp) " +
					"     VALUES               (@NrOrdProdu,@CtDesp,@ScDesp) ";
			dbAcess.addParam("@NrOrdProdu",NrOrdProdu);
			dbAcess.addParam("@CtDesp",CtDesp);
			dbAcess.addParam("@ScDesp",ScDesp);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("OrdManut.Incluir: "+dbAcess.Erros[0].ToString());
				return false;
			} else
				return true;
		}

		/// <summary>
		/// Needs a successful Localizar on this object first. The WHERE uses the current
		/// NrOrdProdu, so changing that property after Localizar targets a different row from the
		/// one found.
		/// </summary>
		public bool Modificar(string Banco) {
			Erros.Clear();
			if (!Validar("mod",Banco))
				return false;

			Sql = "UPDATE ldp_ord_manut SET CtDesp=@CtDesp,ScDesp=@ScDesp " +
					" WHERE NrOrdProdu=@NrOrdProdu ";
			dbAcess.addParam("@NrOrdProdu",NrOrdProdu);
			dbAcess.addParam("@CtDesp",CtDesp);
			dbAcess.addParam("@ScDesp",ScDesp);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("OrdManut.Modificar: "+dbAcess.Erros[0].ToString());
				return false;
			}
			else 
				return true;
		}

		/// <summary>
		/// Validar checks nothing for "del", so the delete is sent without first looking for the
		/// row.
		/// </summary>
		public bool Excluir(string Banco) {
			Erros.Clear();
			if (!Validar("del",Banco))
				return false;

			Sql = " DELETE FROM ldp_ord_manut " +
					" WHERE NrOrdProdu=@NrOrdProdu ";
			dbAcess.addParam("@NrOrdProdu",NrOrdProdu);
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("OrdManut.Excluir: "+dbAcess.Erros[0].ToString());
				return false;
			}
			else 
				return true;
		}

		/// <summary>
		/// Returns true for any Status other than "mod" and "add". For "mod" it only inspects the
		/// DataSet left by Localizar; for "add" it queries the database.
		/// </summary>
		private bool Validar(string Status,string Banco) {
			Erros.Clear();

			DataSet ds;
			
			//valida atualizar
			if (Status == "mod") {
				// A DataSet that was never filled has no tables, as with a new object whose first
				// call is Modificar.
				if (DsOrdManut.Tables.Count == 0) {
					Erros.Add("OrdManut.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}

				if (DsOrdManut.Tables[0].Rows.Count == 0) {
					Erros.Add("OrdManut.Validar: OrdManut nao encontrado");
					return false;
				}
			}

			//valida incluir
			if (Status == "add") {

				//cria dataset para validar a inclusao 
				ds = new DataSet();

				//faz a consulta passando o objeto como parametro
				Sql = "SELECT NrOrdProdu FROM ldp_ord_manut " +
						" WHERE NrOrdProdu="+NrOrdProdu+" ";
				ds = dbAcess.execSql(Sql,Banco);

				//verifica se tem erro
				if (dbAcess.Erros.Count > 0) {
					// Here every DbAcesso error is copied, not only the first.
					Erros.AddRange(dbAcess.Erros);
					return false;
				}

				//verifica se encontrou algum registro
				if (ds.Tables[0].Rows.Count > 0) {
					Erros.Add("OrdManut.Validar: OrdManut ja cadastrado");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns false both when the query fails and when no row matches; in the second case the
		/// message comes from CarregaAtributos.
		/// </summary>
		public bool Localizar(string Banco) {
			//limpa o dataset
			DsOrdManut.Clear();
			Erros.Clear();

			//cria a sql
			Sql = "SELECT * FROM ldp_ord_manut " +
					" WHERE NrOrdProdu="+NrOrdProdu+" ";

			//retorna os dados
			DsOrdManut = dbAcess.execSql(Sql,Banco);

			//verifica se retornou erros
			if (dbAcess.Erros.Count > 0) {
				Erros.Add("OrdManut.Localizar: "+dbAcess.Erros[0].ToString());
				return false;
			}

			//carrega os atributos da classe com os valores do dataset
			if (!CarregaAtributos())
				return false;

			return true;
		}

		/// <summary>
		/// Dados is a fixed-width record: characters 0–8 hold NrOrdProdu, 9–16 CtDesp and 17–24
		/// ScDesp, so a record shorter than 25 characters makes Substring throw. Operacao "D"
		/// deletes by key; any other value updates when Localizar finds the row and inserts
		/// otherwise.
		/// </summary>
		public bool IncluiDados(DataRow drDados,string Banco) {
			bool Update = false;
			try
			{
				NrOrdProdu = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,9));
			}
			catch (Exception erro)
			{
				// Erro is the same list as Erros, so this drops any earlier messages.
				Erro.Clear();
				Erro.Add("Ext-OrdManut.IncluiDados: "+erro.Message.ToString());
				return false;
			}
			if (drDados["Operacao"].ToString() == "D") {
				if (!Excluir(Banco))
					return false;
				else
					return true;
			} else {
				// Any false from Localizar, whether no row or a query error, leads to the insert
				// path; Incluir then clears the messages Localizar left.
				if (Localizar(Banco)) {
					Update = true;
				}

				try {
					// These overwrite the values Localizar just loaded, so the record's values are
					// what gets written.
					CtDesp = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(9,8));
					ScDesp = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(17,8));
				} catch (Exception erro) {
					// Erro is not cleared here, so a not-found message from Localizar stays ahead
					// of this one.
					Erro.Add("Ext-OrdManut.IncluiDados: "+erro.Message.ToString());
					return false;
				}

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
		#endregion

		#region Atributos

		private int _NrOrdProdu = 0;
		private string _CtDesp = "";
		private string _ScDesp = "";

		public int NrOrdProdu {
            get { return _NrOrdProdu; }
            set { _NrOrdProdu = value; }
        }

		public string CtDesp {
            get { return _CtDesp; }
            set { _CtDesp = value; }
        }

		public string ScDesp {
            get { return _ScDesp; }
            set { _ScDesp = value; }
        }

		/// <summary>
        /// Erro/Retorno
        /// </summary>
		public ArrayList Erro {
			// Returns the internal list itself; assigning a new list replaces the one that every
			// method clears and fills.
			get { return Erros; }
			set { Erros = value; }
		}

		#endregion

		#region Metodos gerados automaticamente

		/// <summary>
		/// Private Member for OrdManut CarregaAtributos
		/// </summary>
		private bool CarregaAtributos() {
			// Both checks give the same message; either means Localizar found nothing to load.
			if (DsOrdManut.Tables.Count == 0) {
				Erros.Add("OrdManut.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			if (DsOrdManut.Tables[0].Rows.Count == 0) {
				Erros.Add("OrdManut.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}

			//preenche os atributos da classe com o retorno do dataset
			try {
				// Only the first row is read, and the stored NrOrdProdu replaces the value used in
				// the query.
				NrOrdProdu = Funcoes.getInt(DsOrdManut.Tables[0].Rows[0]["NrOrdProdu"]);
				CtDesp = Funcoes.getString(DsOrdManut.Tables[0].Rows[0]["CtDesp"]);
				ScDesp = Funcoes.getString(DsOrdManut.Tables[0].Rows[0]["ScDesp"]);
			} catch (Exception erro) {
				Erros.Add("OrdManut.CarregaAtributos: "+erro.Message);
				return false;
			}

			return true;
		}

		#endregion
	}
}
